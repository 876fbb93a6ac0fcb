using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void J1_BootWritesDefaultsOnceAndGoesToLogo()
	{
		Play.Fresh();
		var boot = Play.Make("Scene1", typeof(Scene1)).GetComponent<Scene1>();
		boot.waitTime = 1;
		Host.Frame();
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
}
