/*
 * Plays whole stage scenes built by the Stage helpers. The scenes cover Camera1's scrolling with
 * its walls, background and crowd stops; the end wall that brings the boss, the boss's death, and
 * the save and scene that follow; and pickups, a barrel and a pit. At and Crowd place bare objects
 * by x and z. Arena rebuilds a two-player world around an inactive boss and an end wall. Slay
 * feeds the boss strong hits until its Animator reports Death. Heroes are moved by setting their
 * positions directly, and Host.Run advances a known time before each check.
 */
using UnityEngine;
using Xunit;
using static Play;

public class StageTests
{
	static GameObject At(float x, float z, string name, params System.Type[] components)
	{
		// Every object stands at y 0; only x and z vary.
		var go = new GameObject(name, components);
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}

	/// <summary>A crowd of enemies, each with two colliders, around the given point.</summary>
	static GameObject[] Crowd(float x, int count)
	{
		var crowd = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			// Enemies are spaced 2 apart in z starting at 5, so a crowd of three sits at z 5, 7
			// and 9. Each has two BoxColliders, so three enemies give six colliders.
			crowd[i] = At(x, 5 + i * 2, "Enemy", typeof(BoxCollider), typeof(BoxCollider));
			crowd[i].tag = "Enemy";
		}
		return crowd;
	}

	[Fact]
	public void CameraKeepsTheHerosPaceStopsForCrowdsAndRunsToTheBoss()
	{
		var (one, _) = Stage.Solo();
		var cam = Camera.main.GetComponent<Camera1>();
		var back = At(0, 10, "Background", typeof(Background));
		var intro = At(0, 0, "Intro", typeof(Introduction)).GetComponent<Introduction>();
		var leftWall = At(0, 0, "Left wall", typeof(BoxCollider), typeof(wallFollow)).GetComponent<wallFollow>();
		leftWall.leftwall = true;
		var rightWall = At(0, 0, "Right wall", typeof(BoxCollider), typeof(wallFollow));
		var heroWall = At(0, 0, "Hero wall", typeof(BoxCollider), typeof(wallFollow2));

		// A hero behind the camera at the start: the camera waits, the hero wall follows the hero.
		one.transform.position = new Vector3(-1.5f, 0, 0);
		// The hero at x -1.5 is behind the camera, so the camera stays at 0 while the hero wall
		// follows 10 behind the hero: -1.5 - 10 = -11.5.
		Host.Run(0.2f);
		Assert.Equal((0f, -11.5f), (X(cam), X(heroWall)));
		// The checks that follow also require that nothing was logged as an error.
		Assert.Empty(Host.errors);
		one.transform.position = new Vector3(1, 0, 0);
		// With the hero at x 1, the camera catches up to between 1 and 1.1 within 1.3 s. The hero
		// wall is again 10 behind the hero, at -9.
		Host.Run(1.3f);
		Assert.InRange(X(cam), 1, 1.1f);
		Assert.Same(one, cam.player);
		Assert.Equal(2.6f, cam.cameraSpeed);
		// The background keeps the camera's x, the intro sits 1 behind it and the side walls sit
		// 10 either side.
		Assert.Equal((X(cam), X(cam) - 1, X(cam) - 10, X(cam) + 10), (X(back), X(intro), X(leftWall), X(rightWall)));
		Assert.Equal(-9, X(heroWall));
		Assert.True(heroWall.GetComponent<Collider>().enabled);
		// Setting powerup pulls the intro back to 2 behind the camera in one frame.
		intro.powerup = true;
		Host.Frame();
		Assert.Equal(X(cam) - 2, X(intro));

		// Six enemy colliders in reach stop it; with none left it follows again.
		GameObject[] crowd = Crowd(X(cam), 3);
		// The hero runs ahead to x 5, but with the crowd in reach the camera holds and the hero
		// wall's collider turns off.
		one.transform.position = new Vector3(5, 0, 0);
		Host.Run(0.5f);
		Assert.True(cam.detected && X(cam) < 1.1f);
		Assert.False(heroWall.GetComponent<Collider>().enabled);
		// Hiding two of the enemies leaves two colliders, which still stops the camera. Hiding the
		// last one lets it follow again, past x 1.5.
		crowd[0].SetActive(false);
		crowd[1].SetActive(false);
		Host.Run(0.2f);
		Assert.True(cam.detected);
		crowd[2].SetActive(false);
		Host.Run(0.5f);
		Assert.False(cam.detected);
		Assert.True(X(cam) > 1.5f);

		// "boss" sends it on alone to bossX.
		cam.bossX = X(cam) + 1;
		// The hero is sent far behind, so the camera can reach bossX only through the boss
		// message. It is expected to stop within 0.05 past bossX, with the hero wall still off.
		one.transform.position = new Vector3(-20, 0, 0);
		cam.SendMessage("boss");
		Host.Run(1);
		Assert.InRange(X(cam), cam.bossX, cam.bossX + 0.05f);
		Assert.False(heroWall.GetComponent<Collider>().enabled);

		// Two players: the camera keeps one hero's pace; with the first one down, the second one's.
		Play.Fresh();
		Stage.World();
		// Player one's hero is at x 0 and player two's at x 2. The camera is expected at 0.5 to
		// 0.6 after 0.2 s.
		var (first, two) = Stage.Heroes(2, 1);
		one = first;
		two.transform.position = new Vector3(2, 0, 3);
		cam = Camera.main.GetComponent<Camera1>();
		Host.Run(0.2f);
		Assert.InRange(X(cam), 0.5f, 0.6f);
		// A 20-point hit against the 10 health that Heroes sets downs player one. The camera then
		// follows player two.
		one.SendMessage("ApplyDamage", 20);
		Host.Run(0.5f);
		Assert.False(cam.player1alive);
		Assert.Same(two, cam.player);
		Assert.Equal(2.5f, cam.cameraSpeed);

		// The rest of the scenery moves as its scripts say.
		var detector = Play.Wire(At(0, 7, "Detector", typeof(Detector)).GetComponent<Detector>());
		(detector.radius, detector.wallAmount, detector.wallBreak) = (3, 3, 1);
		var follower = At(0, 0, "Follower", typeof(Follow)).GetComponent<Follow>();
		follower.target = two.transform;
		var scroll = At(0, 0, "Cloud", typeof(Scrolling)).GetComponent<Scrolling>();
		(scroll.speed, scroll.leftPos, scroll.restartPos) = (2, -1, 5);
		var rock = At(0, 0, "Ship", typeof(ShipRock)).GetComponent<ShipRock>();
		(rock.speed, rock.topHeight, rock.bottomHeight) = (1, 0.5f, -0.5f);
		// At 60 frames a second, 0.4 s is 24 frames and the Frame call below makes 25. Moving left
		// at 2 per second, the cloud is then at -2 × 25/60.
		Host.Run(0.4f);
		Assert.False(detector.wallsActive);
		Crowd(0, 3);
		Host.Frame();
		Assert.True(detector.wallsActive);
		Assert.Equal(two.transform.position, follower.transform.position);
		Assert.Equal(-2f * 25 / 60, scroll.transform.localPosition.x, 3);
		Assert.Equal(-0.4f, rock.transform.position.z, 1);
		// The cloud reaches leftPos -1 at about 0.5 s and restarts at 5. By 1 s it is expected
		// between 3.5 and 5.
		Host.Run(0.6f);
		Assert.InRange(scroll.transform.localPosition.x, 3.5f, 5);
		Assert.InRange(rock.transform.position.z, -0.1f, 0.1f);
	}

	/// <summary>
	/// Builds a fresh two-player arena: skill points for save slot 1 and two levels unlocked, a
	/// boss at x 14 that starts inactive with 20 health, and its EndLevel wired with hidden blanks.
	/// An end wall at x 10 points at the camera and the boss, and the boss music has hidden track
	/// objects.
	/// </summary>
	static (EndWall, BossMusic, EndLevel) Arena(float skillPoints, bool lastLevel)
	{
		Play.Fresh();
		Stage.World();
		PlayerPrefs.SetFloat("skillPoints1", skillPoints);
		PlayerPrefs.SetFloat("levelsUnlocked", 2);
		Stage.Heroes(2, 1);
		var boss = At(14, 0, "Boss", typeof(Animator), typeof(GolemHealth), typeof(EndLevel));
		(boss.GetComponent<GolemHealth>().boss, boss.GetComponent<GolemHealth>().health) = (true, 20);
		boss.SetActive(false);
		var end = Play.Wire(boss.GetComponent<EndLevel>(), false);
		(end.nextLevel, end.deathTime, end.lastLevel) = (3, 1, lastLevel);
		var wall = At(10, 0, "End wall", typeof(EndWall)).GetComponent<EndWall>();
		wall.tag = "Respawn";
		wall.camera1 = Camera.main.gameObject;
		wall.targetScript = Camera.main.GetComponent<Camera1>();
		wall.boss = boss;
		// The wall and EndLevel share one boss bar object, so either script's toggle shows up in
		// the checks on wall.bossbar.
		wall.bossbar = end.bossBar;
		wall.delay = false;
		var music = Play.Wire(At(0, 0, "Music", typeof(BossMusic)).GetComponent<BossMusic>(), false);
		return (wall, music, end);
	}

	/// <summary>Player one's strong hits, as Attack sends them, until the boss's health runs out.</summary>
	static void Slay(GameObject boss)
	{
		// The loop is capped at 50 frames, so a boss that never reaches Death cannot keep the loop
		// running forever.
		for (int i = 0; i < 50 && !boss.GetComponent<Animator>().GetBool("Death"); i++)
		{
			boss.SendMessage("StrongDamage", 0f);
			Host.Frame();
		}
	}

	[Fact]
	public void TheEndWallBringsTheBossAndItsDeathClearsTheLevel()
	{
		var (wall, music, end) = Arena(4, false);
		Host.Run(0.5f);
		Assert.True(music.levelMusic.activeSelf && !music.bossMusic.activeSelf);
		// One hero at x 9.5 is not enough to bring the boss. The boss appears only once the second
		// hero also stands there, and its bar shows about 2 s later.
		GameObject.FindWithTag("Player").transform.position = new Vector3(9.5f, 0, 0);
		Host.Frame();
		Assert.False(wall.boss.activeSelf);
		GameObject.FindWithTag("Player2").transform.position = new Vector3(9.5f, 0, 3);
		Host.Frame();
		Assert.True(wall.bossEnabled && wall.boss.activeSelf && !wall.bossbar.activeSelf);
		Assert.True(Camera.main.GetComponent<Camera1>().bossEnabled);
		// Probe counts enables. A count of 1 at the end means the first boss track was switched on
		// once and not again when the second track took over.
		var track = music.bossMusic.AddComponent<Probe>();
		Host.Frame();
		Assert.True(music.bossMusic.activeSelf && !music.levelMusic.activeSelf);
		Host.Run(2.1f);
		Assert.True(wall.bossbar.activeSelf);
		// A non-looping boss track gives way to the second one after 58 s.
		music.nonlooping = true;
		Host.Run(58.1f);
		Assert.True(music.bossMusic2.activeSelf && !music.bossMusic.activeSelf);
		Assert.Equal(1, track.enables);

		// A Probe on player one counts saveExp messages, and the boss's death is expected to send
		// exactly one.
		var saves = GameObject.FindWithTag("Player").AddComponent<Probe>();
		Slay(wall.boss);
		Host.Frame();
		Assert.False(wall.bossbar.activeSelf);
		// nextLevel 3 raises levelsUnlocked from 2 to 3. levelClear shows after the deathTime of 1
		// s, and the 4 skill points in slot 1 lead to Upgrade 3 s later.
		Assert.Equal(3, PlayerPrefs.GetFloat("levelsUnlocked"));
		Host.Run(1.1f);
		Assert.True(end.levelClear.activeSelf);
		Host.Run(3);
		Assert.Equal("Upgrade", Play.Scene);
		Assert.Equal(1, saves.saves);

		// The boss's reward is in the save: hero one (slot 3) reaches level 5 through it, so its
		// points open the upgrades.
		(wall, _, end) = Arena(0, false);
		// After the boss's reward of 100 experience, slot 3 is expected at level 5 with 4 skill
		// points and 0 experience, and slot 1's experience goes from 10 to 60.
		foreach (var (key, value) in new[] { ("player1", 3f), ("player2", 1f), ("level3", 4f), ("experience3", 80f), ("level1", 2f), ("experience1", 10f) })
			PlayerPrefs.SetFloat(key, value);
		wall.boss.GetComponent<GolemHealth>().expAmount = 100;
		Host.Run(0.2f);
		// The boss is switched on directly, since no hero walks to the wall in this run.
		wall.boss.SetActive(true);
		Host.Frame();
		Slay(wall.boss);
		Host.Run(1.1f);
		Assert.True(end.levelClear.activeSelf);
		Assert.Equal((5f, 4f, 0f, 60f), (PlayerPrefs.GetFloat("level3"), PlayerPrefs.GetFloat("skillPoints3"),
			PlayerPrefs.GetFloat("experience3"), PlayerPrefs.GetFloat("experience1")));
		Host.Run(3);
		Assert.Equal("Upgrade", Play.Scene);

		// With no points to spend: the credits after the last level, else the level select.
		foreach (var (lastLevel, seconds, scene) in new[] { (true, 1.1f, "Credits"), (false, 5.2f, "LevelSelect") })
		{
			(wall, _, _) = Arena(0, lastLevel);
			// With no skill points, the last level goes to Credits within 1.1 s; any other level
			// goes to LevelSelect within 5.2 s.
			Host.Run(0.2f);
			wall.boss.SetActive(true);
			Host.Frame();
			Slay(wall.boss);
			Host.Run(seconds);
			Assert.Equal(scene, Play.Scene);
		}

		// A one-player game, with either hero, goes on at the wall once that hero is down.
		foreach (float firstPlayer in new[] { 1f, 2f })
		{
			Play.Fresh();
			Stage.World();
			var (one, two) = Stage.Heroes(1, firstPlayer);
			(firstPlayer == 1 ? two : one).SetActive(false);
			// This wall has only its camera set. The run checks that downing the only hero near it
			// logs no errors.
			var lone = At(10, 0, "End wall", typeof(EndWall)).GetComponent<EndWall>();
			lone.targetScript = Camera.main.GetComponent<Camera1>();
			Host.Run(0.2f);
			(firstPlayer == 1 ? one : two).SendMessage("ApplyDamage", 20);
			Host.Run(0.2f);
			Assert.Empty(Host.errors);
		}
	}

	[Fact]
	public void PickupsPowerUpTheHeroAndHazardsHurtIt()
	{
		var (hero, sfx) = Stage.Solo();
		// The tutorials stand far off at z 50 and start hidden. They are tagged so that each
		// pickup's tutorial can be told apart.
		var pistolTutor = Play.Wire(At(0, 50, "Pistol tutorial", typeof(PupTutor)).GetComponent<PupTutor>(), false);
		pistolTutor.tag = "PistolTutorial";
		var rumTutor = Play.Wire(At(0, 50, "Rum tutorial", typeof(PupTutor)).GetComponent<PupTutor>(), false);
		rumTutor.tag = "RumTutorial";
		var meat = At(3, 0, "Meat", typeof(BoxCollider), typeof(SpriteRenderer), typeof(AudioSource), typeof(HealthDrop));
		meat.GetComponent<BoxCollider>().isTrigger = true;
		meat.GetComponent<AudioSource>().clip = new AudioClip("Eat");
		var pistol = At(6, 0, "Pistol", typeof(BoxCollider), typeof(PistolPowerup));
		var rum = At(9, 0, "Rum", typeof(BoxCollider), typeof(RumPower));
		var pit = At(-5, 0, "Pit", typeof(BoxCollider), typeof(Pitfall));
		pit.GetComponent<Pitfall>().damage = 4;
		foreach (var box in new[] { pistol, rum, pit }) box.GetComponent<BoxCollider>().isTrigger = true;
		var health = hero.GetComponent<PlayerHeath>();
		var attack = hero.GetComponent<Attack>();
		Host.Run(0.2f);

		// After an 8-point hit, stepping onto the meat is expected to bring health to 10. The meat
		// is hidden at once, plays its clip and is destroyed within 1.5 s.
		hero.SendMessage("ApplyDamage", 8);
		hero.transform.position = new Vector3(3, 0, 0);
		Host.Run(0.1f);
		Assert.Equal(4 + 6, health.health);
		Assert.False(meat.GetComponent<SpriteRenderer>().enabled || meat.GetComponent<BoxCollider>().enabled);
		Assert.Equal("Eat", Play.Last(meat.GetComponent<AudioSource>()));
		Host.Run(1.5f);
		Assert.True(meat == null);

		// The first pistol ever shows its tutorial; the hero is powered up either way.
		hero.transform.position = new Vector3(6, 0, 0);
		// The first pistol freezes time, shows its tutorial, sets shootreload to 0.9 and records
		// ammo in the save. After 2.1 s, a Roll press closes the tutorial.
		Host.Run(0.05f);
		Assert.Equal(0.0000001f, Time.timeScale);
		Assert.True(pistolTutor.tutorial.activeSelf);
		Assert.Equal(0.9f, attack.shootreload);
		Assert.Equal("PistolPower", Play.Last(sfx));
		Assert.Equal(1, PlayerPrefs.GetFloat("ammo"));
		Host.Run(2.1f);
		Play.Press("Roll");
		Assert.Equal(1, Time.timeScale);
		Assert.True(pistol == null);
		var second = At(6, 0, "Pistol", typeof(BoxCollider), typeof(PistolPowerup));
		second.GetComponent<BoxCollider>().isTrigger = true;
		// Stepping off and back onto a second pistol picks it up with no freeze, because its
		// tutorial has already been seen.
		hero.transform.position = new Vector3(0, 0, 0);
		Host.Run(0.2f);
		hero.transform.position = new Vector3(6, 0, 0);
		Host.Run(0.2f);
		Assert.Equal(1, Time.timeScale);
		Assert.True(second == null);

		// The rum shows its own tutorial at once, and the pickup is destroyed on contact.
		hero.transform.position = new Vector3(9, 0, 0);
		Host.Run(0.05f);
		Assert.True(rumTutor.tutorial.activeSelf);
		Assert.Equal(3 * 30, attack.LightHit);
		Assert.Equal("Rum1", Play.Last(sfx));
		Assert.True(rum == null);
		Host.Run(2.1f);
		Play.Press("Roll");
		Host.Run(6.2f);

		// A barrel breaks when slashed and drops its rum.
		var barrel = At(10.2f, 0, "Barrel", typeof(BoxCollider), typeof(Animator), typeof(AudioSource), typeof(c)).GetComponent<c>();
		barrel.tag = "Barrel";
		barrel.Barrel = new AudioClip("Crack");
		barrel.Rum = Stage.Prefab("Rum drop", "Untagged");
		barrel.rumInside = true;
		Host.Frame();
		Play.Press("Slash");
		Assert.Equal("Crack", Play.Last(barrel.GetComponent<AudioSource>()));
		Host.Run(0.45f);
		Assert.True(Stage.Playing(barrel.gameObject, "Break"));
		Assert.False(barrel.GetComponent<BoxCollider>().enabled);
		Assert.Equal("Rum drop(Clone)", barrel.transform.GetChild(0).name);

		// A pit hurts the hero who falls in.
		float before = health.health;
		// Walking into the pit at x -5 costs exactly its damage of 4.
		hero.transform.position = new Vector3(-5, 0, 0);
		Host.Run(0.1f);
		Assert.Equal(before - 4, health.health);
	}
}
