/*
 * Checks the sound and display scripts one frame at a time: music start and volume, the SFX
 * messages and their clips, 16:9 letterboxing, shake and fade timing, movie playback, and a few
 * small parts. Each test starts from Play.Fresh, builds objects with Play.Make and advances time
 * with Host.Frame or Host.Run. Results are read from component fields and from the clip and volume
 * that each AudioSource last recorded. Clips are named after their fields, so Play.Last can tell
 * which one played.
 */
using UnityEngine;
using Xunit;

public class SoundDisplayTests
{
	[Fact]
	public void MusicStartsOnceFollowsTheVolumeAndEndsWhenMusicPlayingIsCleared()
	{
		Play.Fresh();
		PlayerPrefs.SetFloat("music", 0.8f);
		var music = Play.Make("Music", typeof(AudioSource), typeof(Music), typeof(DestroyOnLand));
		// The music object starts inactive so the controller's job of switching it on can be
		// checked.
		music.SetActive(false);
		Play.Make("MusicController", typeof(MusicController), typeof(TimeScale)).GetComponent<MusicController>().music = music;
		// A slowed time scale is set first so the frames below can show the TimeScale component
		// putting it back to 1.
		Time.timeScale = 0.5f;
		Host.Frame();
		Host.Frame();
		Assert.True(music.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetFloat("musicPlaying"));
		Assert.Equal(1, Time.timeScale);
		// A volume change in the save is expected to reach the source on the very next frame.
		PlayerPrefs.SetFloat("music", 0.3f);
		Host.Frame();
		Assert.Equal(0.3f, music.GetComponent<AudioSource>().volume);

		// The music object is expected to survive the scene load.
		UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
		Host.Frame();
		Assert.True(music != null);
		// A second controller only reads musicPlaying as 1. Clearing that key is what ends the
		// music, and the object is destroyed a frame later.
		var next = Play.Make("Other", typeof(MusicController)).GetComponent<MusicController>();
		Host.Frame();
		Assert.Equal(1, next.musicPlaying);
		PlayerPrefs.SetFloat("musicPlaying", 0);
		Host.Frame();
		Assert.True(music == null);
	}

	[Fact]
	public void EachSoundMessagePlaysItsClipAtTheSavedVolume()
	{
		Play.Fresh();
		PlayerPrefs.SetFloat("SFX", 0.5f);
		var go = Play.Make("SFX", typeof(AudioSource), typeof(SFX));
		var sfx = go.GetComponent<SFX>();
		AudioSource source = go.GetComponent<AudioSource>();
		// Every AudioClip field gets a clip named after that field, so the name of the last played
		// clip shows which field was used.
		foreach (var f in typeof(SFX).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(sfx, new AudioClip(f.Name));
		var heard = new System.Collections.Generic.HashSet<string>();
		// Twenty Hit messages are expected to use exactly the clips Hit2, Hit3 and Hit4, picked at
		// random. Fresh seeds Random with 7, so the picks repeat from run to run.
		for (int i = 0; i < 20; i++)
		{
			Host.Frame(Time.fixedDeltaTime);
			go.SendMessage("Hit");
			heard.Add(Play.Last(source));
			Assert.Equal(0.5f, source.lastVolume);
		}
		Assert.Equal(new[] { "Hit2", "Hit3", "Hit4" }, new System.Collections.Generic.SortedSet<string>(heard));
		go.SendMessage("Death");
		Assert.Equal("Death1", Play.Last(source));
		// The lowered SFX volume of 0.2 applies after one frame.
		PlayerPrefs.SetFloat("SFX", 0.2f);
		Host.Frame(Time.fixedDeltaTime);
		go.SendMessage("LevelUp");
		Assert.Equal("Level", Play.Last(source));
		Assert.Equal(0.2f, source.lastVolume);

		// The menu sounds, SingleSFX and the earlier sounds all read the same SFX save value, so
		// every later source plays at 0.2.
		AudioSource menu = Play.MenuSounds();
		Host.Frame();
		menu.SendMessage("Error");
		Assert.Equal("Error", Play.Last(menu));
		Assert.Equal(0.2f, menu.lastVolume);

		var single = Play.Make("Door", typeof(AudioSource)).GetComponent<AudioSource>();
		single.clip = new AudioClip("Door");
		// SingleSFX plays its source's own clip on its first frame.
		single.gameObject.AddComponent<SingleSFX>();
		Host.Frame();
		Assert.Equal("Door", Play.Last(single));
		Assert.Equal(0.2f, single.lastVolume);
	}

	[Fact]
	public void CameraKeepsSixteenByNineAndShakeAndFadeMoveAsSet()
	{
		Play.Fresh();
		var camera = Play.Make("Main Camera", typeof(Camera), typeof(CameraResolution));
		camera.tag = "MainCamera";
		// A 1024 by 768 screen is 4:3. A 16:9 view then takes (4/3)/(16/9) = 0.75 of the height,
		// which leaves bars of 0.125 at the top and the bottom.
		Screen.width = 1024;
		Screen.height = 768;
		Host.Frame();
		Rect r = camera.GetComponent<Camera>().rect;
		Assert.Equal((0f, 0.125f, 1f, 0.75f), (r.x, r.y, r.width, r.height));
		// A 2560 by 1080 screen is 64:27. The 16:9 view then takes (16/9)/(64/27) = 0.75 of the
		// width, centred at x 0.125.
		Screen.width = 2560;
		Screen.height = 1080;
		Host.Frame();
		r = camera.GetComponent<Camera>().rect;
		Assert.Equal((0.125f, 0f, 0.75f, 1f), (r.x, r.y, r.width, r.height));

		var shake = Play.Make("Shaken", typeof(Shake)).GetComponent<Shake>();
		shake.transform.localPosition = new Vector3(3, 1, 0);
		Host.Frame();
		// A shake of 0.5 moves the object at most 0.7 away from its rest point. After 20 frames of
		// 0.02 s (0.4 s) it has dropped to about 0.1, which means it decays by about 1 per second.
		shake.shake = 0.5f;
		bool moved = false;
		for (int i = 0; i < 20; i++)
		{
			Host.Frame(0.02f);
			float away = Vector3.Distance(shake.transform.localPosition, new Vector3(3, 1, 0));
			Assert.True(away <= 0.7f);
			moved |= away > 0;
		}
		Assert.True(moved);
		Assert.InRange(shake.shake, 0.09f, 0.11f);
		// A further 0.2 s brings the shake to 0 and the object back to its rest position.
		Host.Run(0.2f);
		Assert.Equal(0, shake.shake);
		Assert.Equal(new Vector3(3, 1, 0), shake.transform.localPosition);

		var faded = Play.Make("Fade", typeof(SpriteRenderer), typeof(fade)).GetComponent<fade>();
		faded.maximum = 0;
		// With maximum 0, the alpha fades from 1 toward 0 along SmoothStep. After about 1 s it
		// reads SmoothStep(1, 0, 0.5) = 0.5, and by about 2.1 s it reaches 0.
		Host.Frame(0.02f);
		Host.Run(1);
		Assert.Equal(Mathf.SmoothStep(1, 0, 0.5f), faded.sprite.color.a, 2);
		Host.Run(1.1f);
		Assert.Equal(0, faded.sprite.color.a);
	}

	[Fact]
	public void MoviePlaysLoopingWithItsSoundAtTheSetSpeed()
	{
		Play.Fresh();
		var movie = new MovieTexture { audioClip = new AudioClip("Intro sound") };
		var screen = Play.Make("Screen", typeof(Renderer), typeof(Movie)).GetComponent<Movie>();
		screen.movTex = movie;
		screen.loop = true;
		var speed = Play.Make("Speed", typeof(AudioSource), typeof(MovieSpeed)).GetComponent<MovieSpeed>();
		speed.myMovieTex = movie;
		speed.myAudioSource = speed.GetComponent<AudioSource>();
		// Speed becomes the sound's pitch, 1.5, on the first frame.
		speed.Speed = 1.5f;
		Host.Frame();
		Assert.Same(movie, screen.GetComponent<Renderer>().material.mainTexture);
		Assert.True(movie.isPlaying && movie.loop);
		Assert.Equal("Intro sound", Play.Last(speed.myAudioSource));
		Assert.Equal(1.5f, speed.myAudioSource.pitch);
	}

	[Fact]
	public void SmallPartsPickTheNearestHeroAttackAndDropTheShieldMarker()
	{
		Play.Fresh();
		var picker = Play.Make("Picker", typeof(array)).GetComponent<array>();
		picker.Hero = Play.Make("Hero");
		picker.Hero2 = Play.Make("Hero2");
		// The picker stands at the origin. Heroes at 20 and -5 are 20 and 5 away, so Hero2 is
		// closest; at 2, Hero is closest; at 10, Hero2 is closest again at 5.
		picker.Hero.transform.position = new Vector3(20, 0, 0);
		picker.Hero2.transform.position = new Vector3(-5, 0, 0);
		Host.Frame();
		Assert.Same(picker.Hero2.transform, picker.closest);
		picker.Hero.transform.position = new Vector3(2, 0, 0);
		Host.Frame();
		Assert.Same(picker.Hero.transform, picker.closest);
		picker.Hero.transform.position = new Vector3(10, 0, 0);
		Host.Frame();
		Assert.Same(picker.Hero2.transform, picker.closest);

		var swing = Play.Make("Swing", typeof(Animator), typeof(PlayAttack));
		// PlayAttack is expected to start ATTACK1 on its first frame.
		Host.Frame();
		Assert.True(swing.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ATTACK1"));

		var hero = Play.Make("Hero");
		hero.tag = "Player2";
		var marker = Play.Make("Marker", typeof(Destroy));
		marker.transform.parent = hero.transform;
		// L22 is tilted for one frame and Space is held on the next. The marker under the
		// Player2-tagged object survives the Space frame and is gone one frame later.
		Host.SetAxis("L22", 1);
		Host.Frame();
		Host.SetAxis("L22", 0);
		Host.SetKey(KeyCode.Space, true);
		Host.Frame();
		Assert.True(marker != null);
		Host.SetKey(KeyCode.Space, false);
		Host.Frame();
		Assert.True(marker == null);
	}
}
