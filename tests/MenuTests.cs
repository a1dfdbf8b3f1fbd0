using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {

	[Fact]
	public void RightPicksTwoPlayersAndEnterStartsTheGame() {
		Run.Start();
		PersistentEffects effects = PersistentEffects.Instance;
		Run.Press(KeyCode.RightArrow);
		Assert.Contains("Player 2\nMove: WASD", Run.Text);
		Assert.Same(effects.menuSwitchSound, effects.audio.lastOneShot);
		Assert.True(MenuController.Instance.player2.enabled);

		Host.Frame(KeyCode.Return);
		Assert.Same(effects.menuSelectSound, effects.audio.lastOneShot);
		Assert.Equal(2, Settings.Instance.playerCount);
		Run.Frames(30);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("scene Game", Run.Log);
	}

	[Fact]
	public void SelectionIsClampedAndQuitEndsTheRun() {
		Run.Start();
		Run.Press(KeyCode.LeftArrow);
		Assert.Equal("Player 1\nMove: Arrow keys\nShoot: Enter\nBomb: Right shift", Host.Labels[0].text);
		for (int i = 0; i < 3; i++)
			Run.Press(KeyCode.RightArrow);
		Assert.DoesNotContain("Player", Run.Text);
		Assert.Equal(Color.white, Host.Labels.Last().colour);
		Assert.Equal(0.4f, Host.Labels[0].colour.a);
		Assert.False(MenuController.Instance.player1.enabled);
		Run.Press(KeyCode.LeftArrow);
		Assert.Contains("Player 2", Run.Text);
		Run.Press(KeyCode.RightArrow);
		Assert.False(Host.Frame(KeyCode.Return));
	}

	[Fact]
	public void EscapeQuits() {
		Run.Start();
		Assert.False(Host.Frame(KeyCode.Escape));
	}

	[Fact]
	public void ScreenshotsAreNumberedOnPastNine() {
		Run.Start();
		for (int i = 0; i < 10; i++)
			Run.Press(KeyCode.F12);
		string name = "screenshot_" + Utility.GetDate() + "_10.png";
		Assert.True(File.Exists(Path.Combine(Run.Data, name)));
		Assert.Equal("Saving screenshot '" + name + "'.", Run.Log.Last());
		Assert.Equal(10, Directory.GetFiles(Run.Data, "screenshot_*.png").Length);
	}
}
