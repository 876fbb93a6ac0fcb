using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part as the tests play it.</summary>
static class Play
{
	/// <summary>A fresh world: no objects, no save, time at 0.</summary>
	public static void Fresh()
	{
		Steamworks.Callback<Steamworks.GameOverlayActivated_t>.Clear();
		Steamworks.SteamManager.StartClient(false);
		Host.Reset();
		Random.InitState(7);
	}

	/// <summary>An object with the given components, as a scene would hold it.</summary>
	public static GameObject Make(string name, params System.Type[] components)
	{
		return new GameObject(name, components);
	}

	/// <summary>Wires a script as the scene would: every empty GameObject field gets its own blank
	/// object (active or not as given), every empty script field the script of that type on the
	/// same object.</summary>
	public static T Wire<T>(T script, bool active = true) where T : Component
	{
		foreach (var f in script.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
		{
			if (f.GetValue(script) is Object o && o != null) continue;
			if (f.FieldType == typeof(GameObject))
			{
				var go = new GameObject(f.Name);
				go.SetActive(active);
				f.SetValue(script, go);
			}
			else if (typeof(MonoBehaviour).IsAssignableFrom(f.FieldType))
				f.SetValue(script, script.GetComponent(f.FieldType));
		}
		return script;
	}

	/// <summary>The menu sound object (SFX2), tagged SFX, with a clip per message.</summary>
	public static AudioSource MenuSounds()
	{
		var go = new GameObject("SFX", typeof(AudioSource), typeof(SFX2)) { tag = "SFX" };
		var sfx = go.GetComponent<SFX2>();
		sfx.Click1 = new AudioClip("Click");
		sfx.Enter1 = new AudioClip("Enter");
		sfx.Error1 = new AudioClip("Error");
		return go.GetComponent<AudioSource>();
	}

	/// <summary>The name of the clip a source last played, or "".</summary>
	public static string Last(AudioSource source) { return source.lastClip == null ? "" : source.lastClip.name; }

	/// <summary>Holds an axis for one frame, then lets it go for one.</summary>
	public static void Tilt(string axis, float value)
	{
		Host.SetAxis(axis, value);
		Host.Frame();
		Host.SetAxis(axis, 0);
		Host.Frame();
	}

	/// <summary>Holds a button for one frame, then lets it go.</summary>
	public static void Press(string button)
	{
		Host.SetButton(button, true);
		Host.Frame();
		Host.SetButton(button, false);
	}

	public static float X(Component c) { return c.transform.position.x; }
	public static float X(GameObject g) { return g.transform.position.x; }

	/// <summary>Frames until the condition holds, at most the given seconds.</summary>
	public static void Until(System.Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++) Host.Frame();
		Assert.True(done());
	}

	public static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }
}
