// Test helpers: a fresh run of the example's scenes, frames with keys held, and what they show.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Run {
	public static List<string> Log;
	public static string Data;

	public static void Start(string scene = "Menu", string data = null) {
		Data = data ?? Directory.CreateTempSubdirectory("shooter").FullName;
		Log = new List<string>();
		Host.Log = Log.Add;
		Host.Reset(Data);
		Scenes.Register();
		Host.LoadScene(scene);
	}

	public static bool Frames(int count, params KeyCode[] keys) {
		bool running = true;
		for (int i = 0; i < count && running; i++)
			running = Host.Frame(keys);
		return running;
	}

	public static void Press(KeyCode key) {
		Host.Frame(key);
		Host.Frame();
	}

	// From the menu into a game, as a player starts one; the enemy waves are off unless wanted.
	public static void Game(bool twoPlayers = false, bool waves = false) {
		Start();
		if (twoPlayers)
			Press(KeyCode.RightArrow);
		Host.Frame(KeyCode.Return);
		while (Application.loadedLevel != 1)
			Host.Frame();
		Spawner.enabled = waves;
		Host.Frame();
	}

	// The last life's ship dies with this score: the game is over.
	public static void LoseLastLife(int score) {
		GameController.controller.AddScore(score);
		GameController.controller.lives = 0;
		Ship().GetComponent<HealthHandler>().Damage(100);
		Frames(2);
	}

	// Runs frames until the spawner's next wave is out; returns it.
	public static GameObject[] Wave() {
		while (!EnemyPooler.Instance.Pool.Exists(e => e.activeSelf))
			Host.Frame();
		return EnemyPooler.Instance.Pool.FindAll(e => e.activeSelf).ToArray();
	}

	public static string Text {
		get { return string.Join("\n", Host.Labels.Select(l => l.text)); }
	}

	public static EnemySpawner Spawner {
		get { return GameObject.Find("Enemies").GetComponent<EnemySpawner>(); }
	}

	public static GameObject Ship(int number = 1) {
		return number == 1 ? PlayerController.Player1 : PlayerController.Player2;
	}

	public static float Health(GameObject obj) {
		return obj.GetComponent<HealthHandler>().GetHealthFactor();
	}

	// Takes an enemy of that kind from the pool and places it, as the spawner does.
	public static GameObject Enemy(string kind, float x, float y) {
		GameObject enemy = EnemyPooler.Instance.GetPooledEnemy(Spawner.enemyTypes.First(t => t.name == kind));
		enemy.transform.position = new Vector3(x, y, 0);
		enemy.SetActive(true);
		return enemy;
	}

	// Drops a pooled power-up of that type on the ship and lets it be picked up.
	public static void Pickup(PowerupType type, int ship = 1) {
		PowerupHandler.handler.GetComponentsInChildren<Powerup>(true).First(p => p.myType == type && p.GetIsReady()).Spawn(Ship(ship).transform.position);
		Host.Frame();
	}

	public static Projectile[] Shots(string pool) {
		return GameObject.Find(pool).GetComponentsInChildren<Projectile>();
	}
}
