/*
 * Runs the menu-scene components through simulated frames and inputs, checking the PlayerPrefs
 * they write and the scenes they ask for via Play.Scene and Host.loadedScenes. Every test begins
 * with Play.Fresh(). Helpers Select, Levels and Upgrade set the needed prefs, then wire a screen
 * and run one frame before returning it. Timings are checked by running just under and just over
 * each threshold.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void BootWritesDefaultsOnceAndGoesToLogo()
	{
		Play.Fresh();
		var boot = Play.Make("Scene1", typeof(Scene1)).GetComponent<Scene1>();
		boot.waitTime = 1;
		Host.Frame();
		// The first boot writes defaults in one frame, and prefsCreated marks them as written.
		Assert.Equal(2, PlayerPrefs.GetFloat("attack1"));
		Assert.Equal(3, PlayerPrefs.GetFloat("attack2"));
		Assert.Equal(3, PlayerPrefs.GetFloat("run3"));
		Assert.Equal(1, PlayerPrefs.GetFloat("level1"));
		Assert.Equal(1, PlayerPrefs.GetFloat("levelsUnlocked"));
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("music"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SFX"));
		Assert.Equal(1, PlayerPrefs.GetFloat("prefsCreated"));

		// Roll within the first 0.2 s does nothing; after it, the logo loads.
		Host.Run(0.1f);
		Play.Press("Roll");
		Assert.Equal("", Play.Scene);
		Host.Run(0.15f);
		Play.Press("Roll");
		Assert.Equal("Logo", Play.Scene);
		Host.Frame();
		Assert.True(boot == null);

		// The next boot keeps what was changed and clears both player slots.
		PlayerPrefs.SetFloat("attack1", 5);
		PlayerPrefs.SetFloat("player1", 2);
		Play.Make("Scene1", typeof(Scene1)).GetComponent<Scene1>().waitTime = 1;
		Host.Frame();
		Assert.Equal(5, PlayerPrefs.GetFloat("attack1"));
		Assert.Equal(0, PlayerPrefs.GetFloat("player1"));
		Assert.Equal(0, PlayerPrefs.GetFloat("musicPlaying"));

		// With no input the logo loads after 0.2 s + waitTime.
		Host.loadedScenes.Clear();
		Host.Run(1.15f);
		Assert.Empty(Host.loadedScenes);
		Host.Run(0.1f);
		Assert.Equal(new[] { "Logo" }, Host.loadedScenes);
	}

	[Fact]
	public void LogoGoesToTitleAfterItsTimeOrOnAButton()
	{
		Play.Fresh();
		Play.Make("Logo", typeof(Logo));
		// The logo moves on between 2.9 and 3.1 s. Enter skips the wait, adding a second Title
		// load.
		Host.Run(2.9f);
		Assert.Equal("", Play.Scene);
		Host.Run(0.2f);
		Assert.Equal("Title", Play.Scene);

		Host.Frame();
		Play.Make("Logo", typeof(Logo));
		Host.Frame();
		Play.Press("Enter");
		Assert.Equal(new[] { "Title", "Title" }, Host.loadedScenes);

		Host.Frame();
		Play.Make("loadgame", typeof(loadgame));
		// Holding Start on the loadgame screen loads Logo within 0.1 s.
		Host.SetButton("Start", true);
		Host.Run(0.1f);
		Assert.Equal("Logo", Play.Scene);
	}

	[Fact]
	public void TitleTakesTheFirstPlayerFromTheButtonPressed()
	{
		Play.Fresh();
		AudioSource sound = Play.MenuSounds();
		Play.Make("Title", typeof(Title));
		Host.Frame();
		Play.Press("Roll");
		// Roll makes player 1 first and plays Enter. PlayerSelect loads between 0.45 and 0.55 s.
		// Joystick 2's first button makes player 2 first.
		Assert.Equal(1, PlayerPrefs.GetFloat("firstPlayer"));
		Assert.Equal("Enter", Play.Last(sound));
		Host.Run(0.45f);
		Assert.Equal("", Play.Scene);
		Host.Run(0.1f);
		Assert.Equal("PlayerSelect", Play.Scene);

		Play.Fresh();
		Play.MenuSounds();
		Play.Make("Title", typeof(Title));
		Host.Frame();
		Play.Press("joystick 2 button 0");
		Assert.Equal(2, PlayerPrefs.GetFloat("firstPlayer"));
	}

	/// <summary>
	/// Sets levelsUnlocked before wiring and starts both selections at hero 1, then runs one frame
	/// so the screen reads them.
	/// </summary>
	static PlayerSelect Select(float levelsUnlocked)
	{
		PlayerPrefs.SetFloat("levelsUnlocked", levelsUnlocked);
		var select = Play.Wire(Play.Make("PlayerSelect", typeof(PlayerSelect)).GetComponent<PlayerSelect>());
		select.playerSelected1 = select.playerSelected2 = 1;
		Host.Frame();
		return select;
	}

	[Fact]
	public void PlayerSelectSavesBothHeroesAndRefusesTheSameOneTwice()
	{
		Play.Fresh();
		AudioSource sound = Play.MenuSounds();
		PlayerSelect select = Select(1);
		// Roll joins player one and Enter joins player two. Both right tilts move each cursor to
		// hero 2.
		Play.Press("Roll");
		Play.Press("Enter");
		Assert.True(select.Player1active.activeSelf && select.Player2active.activeSelf);
		Play.Tilt("Horizontal", 1);
		Play.Tilt("Horizontal2", 1);
		Assert.Equal(2, select.playerSelected1);
		Assert.True(select.player2.activeSelf && !select.player1.activeSelf);
		Play.Press("Roll");
		Assert.Equal(2, PlayerPrefs.GetFloat("player1"));
		// Player one has already confirmed hero 2, so player two's Enter on the same hero plays
		// Error and does not finish.
		Play.Press("Enter");
		Assert.Equal("Error", Play.Last(sound));
		Assert.False(select.player2finished);
		Play.Tilt("Horizontal2", 1);
		Play.Press("Enter");
		// With hero 3 confirmed for player two, both are done. With only one stage open, Loading
		// follows for stage 1.
		Assert.Equal(3, PlayerPrefs.GetFloat("player2"));
		Host.Run(0.6f);
		Assert.Equal(2, PlayerPrefs.GetFloat("players"));
		Assert.Equal(1, PlayerPrefs.GetFloat("level"));
		Assert.Equal("Loading", Play.Scene);

		// One player, backing out once, with more stages open: the level select.
		Play.Fresh();
		Play.MenuSounds();
		PlayerPrefs.SetFloat("firstPlayer", 1);
		select = Select(3);
		Play.Press("Roll");
		// Shoot backs player one out. Two Rolls rejoin and confirm hero 1, and with three stages
		// open the level select loads.
		Play.Press("Shoot");
		Assert.False(select.Player1active.activeSelf);
		Play.Press("Roll");
		Play.Press("Roll");
		Host.Run(0.6f);
		Assert.Equal(1, PlayerPrefs.GetFloat("players"));
		Assert.Equal(1, PlayerPrefs.GetFloat("player1"));
		Assert.Equal("LevelSelect", Play.Scene);

		// Back on the empty screen asks to quit; Roll then quits.
		Play.Fresh();
		select = Select(1);
		Play.Press("Back");
		Assert.True(select.disclaimer);
		Play.Press("Roll");
		Assert.True(Host.quit);
	}

	/// <summary>
	/// Opens LevelSelection with two stages unlocked and the given player count and first player.
	/// </summary>
	static LevelSelection Levels(float players, float firstPlayer)
	{
		PlayerPrefs.SetFloat("levelsUnlocked", 2);
		PlayerPrefs.SetFloat("players", players);
		PlayerPrefs.SetFloat("firstPlayer", firstPlayer);
		var levels = Play.Wire(Play.Make("LevelSelect", typeof(LevelSelection)).GetComponent<LevelSelection>());
		Host.Frame();
		return levels;
	}

	[Fact]
	public void LevelSelectOpensOnlyUnlockedStages()
	{
		Play.Fresh();
		AudioSource sound = Play.MenuSounds();
		LevelSelection levels = Levels(1, 1);
		// The plant stage starts shown as open. A right tilt shows ninja locked, so Roll there
		// plays Error and loads nothing.
		Assert.True(levels.plant.activeSelf && levels.planttext.activeSelf && !levels.inplant.activeSelf);
		Play.Tilt("Horizontal", 1);
		Assert.True(levels.inninja.activeSelf && levels.ninjatext.activeSelf && !levels.ninja.activeSelf);
		Play.Press("Roll");
		Host.Run(0.6f);
		Assert.Equal("Error", Play.Last(sound));
		Assert.Empty(Host.loadedScenes);
		Play.Tilt("Horizontal", -1);
		Play.Press("Roll");
		Host.Run(0.6f);
		// Confirming plant stores level 2 and loads Loading.
		Assert.Equal(2, PlayerPrefs.GetFloat("level"));
		Assert.Equal("Loading", Play.Scene);

		Play.Fresh();
		Levels(1, 1);
		// Stab opens Upgrade for first player 1, and Upgrade2 opens Upgrade2 for first player 2.
		// Back returns to PlayerSelect and sets firstPlayer to 2.
		Play.Press("Stab");
		Assert.Equal("Upgrade", Play.Scene);
		Play.Fresh();
		Levels(1, 2);
		Play.Press("Upgrade2");
		Assert.Equal("Upgrade2", Play.Scene);
		Play.Fresh();
		Levels(1, 1);
		Play.Press("Back");
		Assert.Equal("PlayerSelect", Play.Scene);
		Assert.Equal(2, PlayerPrefs.GetFloat("firstPlayer"));
	}

	/// <summary>
	/// The object is inactive while wiring, so player1 is set before Unity runs Awake and OnEnable
	/// on SetActive(true).
	/// </summary>
	static Upgrades Upgrade(bool firstScreen)
	{
		var go = new GameObject("Upgrade");
		go.SetActive(false);
		var screen = Play.Wire(go.AddComponent<Upgrades>(), false);
		screen.player1 = firstScreen;
		go.SetActive(true);
		Host.Frame();
		return screen;
	}

	[Fact]
	public void UpgradesSpendPointsAndPassToTheOtherPlayer()
	{
		Play.Fresh();
		AudioSource sound = Play.MenuSounds();
		PlayerPrefs.SetFloat("player1", 1);
		PlayerPrefs.SetFloat("player2", 2);
		PlayerPrefs.SetFloat("shoot1", 2);
		PlayerPrefs.SetFloat("skillPoints1", 1);
		PlayerPrefs.SetFloat("attack2", 3);
		PlayerPrefs.SetFloat("skillPoints2", 2);

		// The second player's screen: points left are refused, a refund stops at the saved value.
		Upgrades second = Upgrade(false);
		Assert.Equal(1, second.player2skills);
		Play.Tilt("Vertical2", -1);
		Play.Tilt("Horizontal2", 1);
		Play.Press("Enter");
		Assert.Equal("Error", Play.Last(sound));
		Play.Tilt("Horizontal2", -1);
		Play.Tilt("Horizontal2", -1);
		// Two left tilts stop at the saved 3 rather than going below it. Two right tilts reach 5,
		// and Enter saves attack2 5 with 0 points left.
		Assert.Equal(3, second.attackUpgrade);
		Play.Tilt("Horizontal2", 1);
		Play.Tilt("Horizontal2", 1);
		Assert.True(second.red5.activeSelf && !second.red6.activeSelf);
		Play.Press("Enter");
		Assert.Equal(5, PlayerPrefs.GetFloat("attack2"));
		Assert.Equal(0, PlayerPrefs.GetFloat("skillPoints2"));
		Host.Run(0.6f);
		// Player one still holds a point, so the next scene is the first player's Upgrade screen.
		Assert.Equal("Upgrade", Play.Scene);

		// The first player's screen, with nobody left holding points.
		Play.MenuSounds();
		Upgrades first = Upgrade(true);
		Play.Tilt("Horizontal", 1);
		Assert.True(first.blue3.activeSelf && !first.blue4.activeSelf);
		Play.Press("Roll");
		// One right tilt spends player one's point, raising shoot1 from 2 to 3. Roll saves it and
		// LevelSelect follows.
		Assert.Equal(3, PlayerPrefs.GetFloat("shoot1"));
		Host.Run(0.6f);
		Assert.Equal("LevelSelect", Play.Scene);
	}

	[Fact]
	public void LoadingShowsTheDialsAndLoadsTheSavedStage()
	{
		Play.Fresh();
		PlayerPrefs.SetFloat("level", 3);
		PlayerPrefs.SetFloat("musicPlaying", 1);
		var loading = Play.Wire(Play.Make("Loading", typeof(Loading)).GetComponent<Loading>(), false);
		// The dial appears between 0.45 and 0.55 s, and dial2 with the online marker by 1.05 s.
		Host.Run(0.45f);
		Assert.False(loading.dial.activeSelf);
		Host.Run(0.1f);
		Assert.True(loading.dial.activeSelf);
		Host.Run(0.5f);
		Assert.True(loading.dial2.activeSelf && loading.online.activeSelf && !loading.dial.activeSelf);
		Host.Run(1.9f);
		// Level 3 loads Ninja between 2.95 and 3.15 s, and musicPlaying is cleared when it loads.
		Assert.Equal("", Play.Scene);
		Assert.Equal(1, PlayerPrefs.GetFloat("musicPlaying"));
		Host.Run(0.2f);
		Assert.Equal(0, PlayerPrefs.GetFloat("musicPlaying"));
		Assert.Equal("Ninja", Play.Scene);

		Play.Fresh();
		// Level 9 loads nothing within 5 s.
		PlayerPrefs.SetFloat("level", 9);
		Play.Wire(Play.Make("Loading", typeof(Loading)).GetComponent<Loading>(), false);
		Host.Run(5);
		Assert.Empty(Host.loadedScenes);
	}

	[Fact]
	public void CreditsIgnoreButtonsForFiveSeconds()
	{
		Play.Fresh();
		Play.Make("Credits", typeof(Credits)).GetComponent<Credits>().waitTime = 2;
		// With waitTime 2, Roll at 4.9 s does nothing and Start at 5.1 s loads Logo. Without
		// input, zScene1 loads between 6.9 and 7.1 s.
		Host.Run(4.9f);
		Play.Press("Roll");
		Assert.Empty(Host.loadedScenes);
		Host.Run(0.2f);
		Play.Press("Start");
		Assert.Equal("Logo", Play.Scene);

		Play.Fresh();
		Play.Make("Credits", typeof(Credits)).GetComponent<Credits>().waitTime = 2;
		Host.Run(6.9f);
		Assert.Empty(Host.loadedScenes);
		Host.Run(0.2f);
		Assert.Equal("zScene1", Play.Scene);
	}

	[Fact]
	public void IdleTimerResetsOnInputAndLogsPastResetTime()
	{
		Play.Fresh();
		var idle = Play.Make("Restart", typeof(Restart)).GetComponent<Restart>();
		idle.resetTime = 1;
		Host.Run(0.5f);
		// The timer counts up with play time, a button press zeroes it, and a held Vertical axis
		// of 0.5 keeps it near 0.
		Assert.InRange(idle.timer, 0.45f, 0.55f);
		Play.Press("Slash");
		Assert.Equal(0, idle.timer);
		Host.SetAxis("Vertical", 0.5f);
		Host.Run(0.5f);
		Assert.True(idle.timer < 0.05f);
		Host.SetAxis("Vertical", 0);
		// Console output is captured so the message can be checked. The finally block restores the
		// real writer even if Run throws.
		var log = new System.IO.StringWriter();
		var console = System.Console.Out;
		System.Console.SetOut(log);
		// With resetTime 1, 1.1 s without input passes the limit and the message is written.
		try { Host.Run(1.1f); }
		finally { System.Console.SetOut(console); }
		Assert.Contains("No input detected", log.ToString());
	}
}
