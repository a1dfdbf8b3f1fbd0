// The host's part: loads scene 0 (or the scene named on the command line), runs one frame per line
// of standard input and prints each scene load, the GUI's labels when they change, and the log.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program {

	public static void Main(string[] args) {
		Host.Reset(Path.Combine(AppContext.BaseDirectory, "Data"));
		Scenes.Register();
		if (args.Length > 0) {
			Host.LoadScene(args[0]);
		} else {
			Host.LoadScene(0);
		}
		int frame = 0;
		string shown = string.Empty;
		string line;
		// A line holds the keys of one frame; a leading number repeats it.
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int repeat = 1, first = 0;
			if (words.Length > 0 && int.TryParse(words[0], out repeat)) {
				first = 1;
			} else {
				repeat = 1;
			}
			List<KeyCode> keys = new List<KeyCode>();
			for (int i = first; i < words.Length; i++) {
				KeyCode key;
				if (Enum.TryParse(words[i], true, out key)) {
					keys.Add(key);
				} else {
					Console.WriteLine("unknown key " + words[i]);
				}
			}
			for (int i = 0; i < repeat; i++) {
				frame++;
				bool running = Host.Frame(keys.ToArray());
				string text = string.Join("\n", Host.Labels.ConvertAll(label => label.text));
				if (text != shown) {
					shown = text;
					Console.WriteLine("frame " + frame);
					Console.WriteLine("  " + text.Replace("\n", "\n  "));
				}
				if (!running) {
					return;
				}
			}
		}
		Host.Quit();
	}
}
