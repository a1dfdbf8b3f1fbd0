/*
 * Xunit tests that start the game through the Run and Host helpers, advance it frame by frame with
 * simulated key presses, and then read state back from scene objects found by name, tag or
 * component. Each test builds its own game, so nothing carries over between tests. Several checks
 * depend on exact frame counts, so changing a rate or a duration in the game will move these
 * expected numbers.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests {

	[Fact]
	public void MusicFadesInAndMMutesAndUnmutes() {
		Run.Game();
		AudioSource music = AudioHandler.Instance.audio;
		// The volume is checked twice: halfway through the fade-in after 59 frames, and at full
		// volume after 70 more frames.
		Run.Frames(59);
		Assert.True(music.isPlaying);
		Assert.Equal(0.5f, music.volume, 2);
		Run.Frames(70);
		Assert.Equal(1, music.volume);
		// M toggles the music, and the 30 frames after each press give it time to stop or resume.
		Run.Press(KeyCode.M);
		Run.Frames(30);
		Assert.False(music.isPlaying);
		Run.Press(KeyCode.M);
		Run.Frames(30);
		Assert.True(music.isPlaying);
		Assert.Equal(1, music.volume);

		// After game over the music is quieter, and M still mutes it once it has faded in.
		Run.Press(KeyCode.M);
		Run.Frames(30);
		Run.LoseLastLife(0);
		// The music was muted before game over, so this press unmutes it and the next one mutes it
		// again.
		Run.Press(KeyCode.M);
		Run.Frames(60);
		Assert.True(music.isPlaying);
		Run.Press(KeyCode.M);
		Run.Frames(60);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void SoundsComeFromAPoolOf32ThatGrowsAndShakesDuckThem() {
		Run.Game();
		// Passing true counts inactive sources too, so the pool starts with 32 members; the later
		// count leaves out inactive ones, so all 33 are in use.
		Assert.Equal(32, AudioHandler.Instance.GetComponentsInChildren<SFX>(true).Length);
		for (int i = 0; i < 33; i++)
			AudioHandler.Hit(Vector3.zero);
		Assert.Equal(33, AudioHandler.Instance.GetComponentsInChildren<SFX>().Length);
		// One frame after the shake, the sound effects volume is halved.
		CameraShaker.ScreenShake(Vector3.zero);
		Host.Frame();
		Assert.Equal(0.5f, AudioHandler.Instance.sfxVolume, 3);
		// A source added while all are busy plays as asked, at the ducked volume.
		AudioHandler.Hit(Vector3.zero);
		Assert.Equal(0.5f, AudioHandler.Instance.GetComponentsInChildren<SFX>().Last().audio.volume, 3);
	}

	[Fact]
	public void F12InTheGameSavesTheNextFreeScreenshot() {
		Run.Game();
		// An empty file takes the _01 name, so F12 must choose _02.
		File.WriteAllText(Path.Combine(Run.Data, "screenshot_" + Utility.GetDate() + "_01.png"), "");
		Run.Press(KeyCode.F12);
		Assert.True(File.Exists(Path.Combine(Run.Data, "screenshot_" + Utility.GetDate() + "_02.png")));
		Assert.Equal("Saving screenshot 'screenshot_" + Utility.GetDate() + "_02.png'.", Run.Log.Last());
	}

	[Fact]
	public void TheBackdropScrollsAndComesBackAtTheRightEdge() {
		Run.Game();
		Transform background = GameObject.Find("Background").transform, pivot = GameObject.Find("Planet pivot").transform;
		Material stars = GameObject.Find("Star field").GetComponent<Renderer>().material;
		Vector2 offset = stars.mainTextureOffset;
		float backgroundX = background.position.x, pivotX = pivot.position.x;
		Run.Frames(60);
		// Nearer layers scroll faster.
		Assert.Equal(-1.25f, background.position.x - backgroundX, 3);
		Assert.Equal(-1.2f, pivot.position.x - pivotX, 3);
		Assert.Equal(offset.x + 1, stars.mainTextureOffset.x, 2);

		GameObject asteroid = GameObject.Find("Asteroid");
		// Each object is placed past the left edge. Within 90 frames the background wraps to x
		// 69–80 and z 12–20, the pivot wraps to x 24–30, and the asteroid is switched off.
		background.position = new Vector3(-71, 0, 15);
		pivot.position = new Vector3(-28, 4, 8);
		asteroid.transform.position = new Vector3(-16.5f, -5, 0);
		Run.Frames(90);
		Assert.InRange(background.position.x, 69, 80);
		Assert.InRange(background.position.z, 12, 20);
		Assert.InRange(pivot.position.x, 24, 30);
		Assert.False(asteroid.activeSelf);
	}

	[Fact]
	public void EffectsDoTheirWork() {
		Run.Game();
		Transform planet = GameObject.Find("Planet").transform, model = Run.Ship().GetComponentInChildren<Tilter>().transform;
		Vector3 planetFacing = planet.forward;
		Run.Pickup(PowerupType.Missiles);
		GameObject warden = Run.Enemy("Warden", 5, 5);
		LineRenderer tether = warden.GetComponentInChildren<LineRenderer>();
		Assert.Equal(Color.black, tether.startColor);
		Host.Frame(KeyCode.Return);
		ExplosionHandler.DamageExplosion(new Vector3(5, -5, 0));
		Run.Frames(5);
		Transform glow = ExplosionHandler.handler.GetComponentsInChildren<FaceCamera>().Single().transform;
		// The glow points directly away from the camera.
		Assert.Equal((glow.position - Camera.main.transform.position).normalized, glow.forward);
		Run.Frames(25, KeyCode.UpArrow);

		Assert.NotEqual(planetFacing, planet.forward);
		Assert.NotEqual(Vector3.up, model.up);
		// Dividing the red channel by 0.4 gives 0.5, so the tether's red has risen from black to
		// about 0.2.
		Assert.Equal(0.5f, tether.startColor.r / 0.4f, 1);
		Mesh trail = Run.Ship().GetComponentInChildren<MeshFilter>().mesh;
		// The trail mesh has 64 vertices; vertex 0 and vertex 62 differ because the ship has been
		// moving.
		Assert.Equal(64, trail.vertices.Length);
		Assert.NotEqual(trail.vertices[0], trail.vertices[62]);
		Assert.NotEqual(Vector3.forward, GameObject.Find("Asteroid").transform.forward);

		ProjectileTrail missile = GameObject.Find("Missiles").GetComponentsInChildren<ProjectileTrail>()[0];
		// Setting the trail time to 0.5 lets the missile finish within the 31 frames. Death hides
		// its mesh at once and shows the warp flash.
		missile.GetComponent<TrailRenderer>().time = 0.5f;
		missile.Death();
		Assert.False(missile.GetComponent<MeshRenderer>().enabled);
		Assert.NotNull(GameObject.Find("Warp flash"));
		Run.Frames(31);
		// Unity's overloaded == reports a destroyed object as null.
		Assert.True(missile == null);
		Assert.Null(GameObject.Find("Warp flash"));
	}

	[Fact]
	public void PowerupsPulse() {
		Run.Game();
		Powerup orb = PowerupHandler.handler.GetComponentsInChildren<Powerup>(true)[0];
		orb.Spawn(new Vector3(0, 5, 0));
		// Both bounds start at the base scale of 1, so over 60 frames the pulse spans 1 to 1.2.
		float smallest = 1, largest = 1;
		for (int i = 0; i < 60; i++) {
			Host.Frame();
			smallest = Mathf.Min(smallest, orb.transform.localScale.x);
			largest = Mathf.Max(largest, orb.transform.localScale.x);
		}
		Assert.Equal(1, smallest, 2);
		Assert.Equal(1.2f, largest, 2);
	}

	[Fact]
	public void TopScrollerShowsItsGuiAndRestartsAfterGameOver() {
		Run.Start("TopScroller");
		Host.Frame();
		Assert.EndsWith("Bombs: 3\nScore: 0", Run.Text);
		Run.Frames(30);
		Assert.Equal(0.1f, Run.Ship().GetComponent<TopScrollerGenerator>().GetEnergyFactor(), 2);
		Run.LoseLastLife(0);
		Assert.Contains("GAME OVER\nYOU GOT 0 POINTS\nPRESS <ENTER> TO PLAY AGAIN", Run.Text);
		Host.Frame(KeyCode.Return);
		// Enter reloads the scene, so the log records its load twice.
		Assert.Equal(2, Run.Log.Count(line => line == "scene TopScroller"));
		Assert.True(Run.Ship().activeSelf);
	}

	[Fact]
	public void AContainerDropsAnExplosionThatDamagesEnemiesInRange() {
		Run.Start("TopScroller");
		// The spawner is switched off so that only the drones placed here take part.
		Run.Spawner.enabled = false;
		Host.Frame();
		GameObject container = GameObject.FindGameObjectsWithTag("Neutral").First(o => o.name == "Container");
		TopScrollerContainer drops = container.GetComponent<TopScrollerContainer>();
		// Keeping only the first possible drop makes the container's drop predictable.
		drops.possibleDrops = drops.possibleDrops.Take(1).ToArray();
		GameObject near = Run.Enemy("Drone", -1, 5), far = Run.Enemy("Drone", 8, 5);
		near.GetComponent<Enemy>().enabled = far.GetComponent<Enemy>().enabled = false;
		// The near drone at x −1 is destroyed along with the container, while the drone at x 8
		// keeps its full health of 1.
		container.GetComponent<HealthHandler>().Damage(30);
		Run.Frames(3);
		Assert.False(container.activeSelf);
		Assert.False(near.activeSelf);
		Assert.Equal(1, Run.Health(far));

		// Damage that falls off with the distance from the centre.
		AoEDamage.SingleShot(new Vector3(7, 5, 0), 5, 10, "Enemy", true);
		// The far drone is 1 unit from the centre and loses 0.4 of its health.
		Assert.Equal(0.6f, Run.Health(far));
	}
}
