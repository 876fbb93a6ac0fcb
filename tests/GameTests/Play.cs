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
		Host.Reset();
		Random.InitState(7);
	}

	/// <summary>An object with the given components, as a scene would hold it.</summary>
	public static GameObject Make(string name, params System.Type[] components)
	{
		return new GameObject(name, components);
	}

	/// <summary>Holds a button for one frame, then lets it go.</summary>
	public static void Press(string button)
	{
		Host.SetButton(button, true);
		Host.Frame();
		Host.SetButton(button, false);
	}

	public static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }
}
