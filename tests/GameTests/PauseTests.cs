/*
 * Drives the pause screens through the Play and Host helpers by pressing buttons, tilting axes and
 * advancing frames, then checks the hero, Time.timeScale, PlayerPrefs and the active scene. In the
 * first test, Start pauses the game, a menu built by Menu is stepped down row by row with Vertical
 * tilts, and Roll, Back and Shoot confirm, close or resume. The second test raises Steam overlay
 * callbacks and expects time to be restored only when the overlay itself froze it. The third times
 * the tutorial and enemy-intro freezes. Each test begins with Play.Fresh.
 */
using Steamworks;
using UnityEngine;
using Xunit;

public class PauseTests
{
	/// <summary>A hero that answers pause and resume (Flip does).</summary>
	static Flip Hero(string tag)
	{
		GameObject hero = Play.Make(tag, typeof(Animator), typeof(Flip));
		// Make only names the object, so the tag is set separately here.
		hero.tag = tag;
		return hero.GetComponent<Flip>();
	}

	/// <summary>
	/// Builds the object inactive so PauseMenu and Resume can be wired and can share the menu text
	/// and seven indicators before either one starts.
	/// </summary>
	static (PauseMenu, Resume) Menu()
	{
		GameObject go = Play.Make("Pause menu");
		go.SetActive(false);
		var menu = Play.Wire(go.AddComponent<PauseMenu>());
		var resume = go.AddComponent<Resume>();
		resume.pausemenu = go;
		resume.menuText = menu.menuText;
		resume.ind1 = menu.indicator1; resume.ind2 = menu.indicator2; resume.ind3 = menu.indicator3;
		resume.ind4 = menu.indicator4; resume.ind5 = menu.indicator5; resume.ind6 = menu.indicator6;
		resume.ind7 = menu.indicator7;
		// Wire skips fields that are already set, so only Resume's remaining empty objects, such
		// as controls and quitting, get blanks, and those blanks start hidden.
		Play.Wire(resume, false);
		menu.rowPoints = 6;
		// Activating the object and running one frame lets both scripts start with the shared
		// fields already in place.
		go.SetActive(true);
		Host.Frame();
		return (menu, resume);
	}

	static void Row(int rows)
	{
		// Tilt releases the axis for a frame after each hold, so every step is a separate press.
		for (int i = 0; i < rows; i++) Play.Tilt("Vertical", -1);
	}

	[Fact]
	public void PauseOpensTheMenuWhichResumesAndRunsItsRows()
	{
		Play.Fresh();
		Play.MenuSounds();
		PlayerPrefs.SetFloat("players", 1);
		PlayerPrefs.SetFloat("firstPlayer", 1);
		// The starting music volume of 0.8 and SFX volume of 0.5 are the baselines for the checks
		// below: music goes from 0.8 to 0.9 and SFX from 0.5 to 0.4.
		PlayerPrefs.SetFloat("music", 0.8f);
		PlayerPrefs.SetFloat("SFX", 0.5f);
		Flip hero = Hero("Player");
		Play.Make("Camera", typeof(Camera)).tag = "MainCamera";
		var pause = Play.Make("Pause", typeof(Pause)).GetComponent<Pause>();
		pause.scene = Play.Make("Scene");
		Host.Frame();
		// Start is held for a single frame. The run of about 0.1 s afterwards gives the pause time
		// to load the Pause scene before the checks.
		Play.Press("Start");
		Host.Run(0.1f);
		Assert.True(hero.paused);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Pause", Host.loadedScenes);
		Assert.False(pause.scene.activeSelf);

		var (menu, resume) = Menu();
		// Before any step, m8 is expected lit; after one step down, m9 is lit instead.
		Assert.True(menu.m8.activeSelf && !menu.m7.activeSelf);
		Row(1);
		// On that row, one tilt to the right raises music by 0.1.
		Play.Tilt("Horizontal", 1);
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("music"), 3);
		Assert.True(menu.m9.activeSelf && !menu.m8.activeSelf);
		Row(1);
		Play.Tilt("Horizontal", -1);
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("SFX"), 3);
		Row(1);
		// On the third row below the start, Roll swaps the menu text for the controls panel. Back
		// closes the panel while time stays frozen.
		Play.Press("Roll");
		Host.Frame();
		Assert.True(resume.controls.activeSelf && !resume.menuText.activeSelf);
		Play.Press("Back");
		Host.Frame();
		Assert.False(resume.controls.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// Shoot resumes the game and is expected to destroy Resume and show the scene object
		// again.
		Play.Press("Shoot");
		Host.Frame();
		Assert.False(hero.paused);
		Assert.Equal(1, Time.timeScale);
		Assert.True(resume == null);
		Assert.True(pause.scene.activeSelf);

		// Level select, erase save and the quit prompt.
		Time.timeScale = 0;
		// Each Menu call builds a new menu that starts back at the top row.
		Menu();
		Row(4);
		Play.Press("Roll");
		// Level select changes the scene within the press frame itself, before any further frame
		// runs.
		Assert.Equal("LevelSelect", Play.Scene);
		Host.Frame();
		Play.MenuSounds();
		Menu();
		// Five steps down is erase save: Roll asks, Enter confirms, the save is cleared and
		// zScene1 is loaded.
		Row(5);
		Play.Press("Roll");
		Play.Press("Enter");
		Assert.Equal(0, PlayerPrefs.GetFloat("prefsCreated"));
		Assert.Equal("zScene1", Play.Scene);
		Host.Frame();
		Play.MenuSounds();
		(_, resume) = Menu();
		Row(6);
		Play.Press("Roll");
		Host.Frame();
		// Six steps down is quit: the first Roll shows the quitting prompt and the second one sets
		// Host.quit.
		Assert.True(resume.quitting.activeSelf);
		Play.Press("Roll");
		Assert.True(Host.quit);
	}

	[Fact]
	public void SteamOverlayPausesOnlyARunningGame()
	{
		Play.Fresh();
		// Clearing the callback list keeps handlers left over from earlier objects from answering
		// the raised events.
		Callback<GameOverlayActivated_t>.Clear();
		SteamManager.StartClient(true);
		var overlay = Play.Make("Overlay", typeof(Overlay)).GetComponent<Overlay>();
		Host.Frame();
		// An m_bActive of 1 reports the overlay opening and 0 reports it closing.
		Callback<GameOverlayActivated_t>.Raise(new GameOverlayActivated_t { m_bActive = 1 });
		Assert.Equal(0, Time.timeScale);
		Host.Frame();
		Callback<GameOverlayActivated_t>.Raise(new GameOverlayActivated_t { m_bActive = 0 });
		Assert.Equal(1, Time.timeScale);

		// Opened over a menu pause: time is left as the menu set it.
		Time.timeScale = 0;
		Host.Frame();
		// With time already at 0 on this frame, the overlay is expected to record that the game
		// was paused, so closing the overlay leaves time at 0.
		Assert.True(overlay.paused);
		Callback<GameOverlayActivated_t>.Raise(new GameOverlayActivated_t { m_bActive = 1 });
		Callback<GameOverlayActivated_t>.Raise(new GameOverlayActivated_t { m_bActive = 0 });
		Assert.Equal(0, Time.timeScale);

		// Without the Steam client no handler is made.
		Play.Fresh();
		Callback<GameOverlayActivated_t>.Clear();
		SteamManager.StartClient(false);
		Play.Make("Overlay", typeof(Overlay));
		Host.Frame();
		Callback<GameOverlayActivated_t>.Raise(new GameOverlayActivated_t { m_bActive = 1 });
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TutorialAndEnemyIntroFreezeForAboutTheirTime()
	{
		Play.Fresh();
		PlayerPrefs.SetFloat("players", 1);
		PlayerPrefs.SetFloat("firstPlayer", 1);
		Flip hero = Hero("Player");
		// Wiring with inactive blanks means the tutorial panel and the continue text start hidden.
		var tutor = Play.Wire(Play.Make("Tutor", typeof(PupTutor)).GetComponent<PupTutor>(), false);
		Host.Frame();
		tutor.SendMessage("Tutorial");
		Assert.True(hero.paused && tutor.tutorial.activeSelf);
		Assert.Equal(0.0000001f, Time.timeScale);
		Host.SetButton("Slash", true);
		// Slash is held from the start. The tutorial still exists after 1.8 s and is gone by 2.2
		// s, so it closes about 2 s after it opened.
		Host.Run(1.8f);
		Assert.True(tutor != null);
		Host.Run(0.4f);
		Assert.True(tutor.continueText.activeSelf);
		Assert.True(tutor == null);
		Assert.False(hero.paused);
		Assert.Equal(1, Time.timeScale);
		Host.SetButton("Slash", false);

		PlayerPrefs.SetFloat("levelsUnlocked", 3);
		var intro = Play.Wire(Play.Make("Intro", typeof(EnemyIntro), typeof(Pause)).GetComponent<EnemyIntro>(), false);
		intro.transform.position = new Vector3(10, 0, 0);
		intro.targetScript = intro.GetComponent<Pause>();
		intro.targetScript.scene = Play.Make("Scene");
		intro.currentLevel = 3;
		intro.distance = 4;
		intro.time = 3;
		// The intro stands at x 10 with a distance of 4. The hero at x 0 is 10 away, so after 0.5
		// s nothing has happened.
		Host.Run(0.5f);
		Assert.False(intro.blackCircle.activeSelf);
		// At x 7 the hero is 3 away, which is inside the distance of 4, so the next frame starts
		// the intro.
		hero.transform.position = new Vector3(7, 0, 0);
		Host.Frame();
		Assert.True(hero.paused && intro.blackCircle.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetFloat("EI"));
		Host.SetButton("Roll", true);
		// The intro time is 3 s: with Roll held, the circle is still showing at 2.8 s and gone by
		// 3.2 s.
		Host.Run(2.8f);
		Assert.True(intro.blackCircle.activeSelf);
		Host.Run(0.4f);
		Assert.False(intro.blackCircle.activeSelf);
		Assert.False(hero.paused);
		Assert.Equal(1, Time.timeScale);
	}
}
