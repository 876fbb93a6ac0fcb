// Stand-in for the engine's static services that the scripts call: Time, Input, PlayerPrefs,
// Debug, Application, Screen, GL and SceneManager. State lives in memory for the process; the
// host's part (Host.cs) drives time and input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1;

		public static float timeScale { get { return scale; } set { scale = value; } }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 and read-only in this stub; in Unity fixedDeltaTime starts at 0.02 but
		/// scripts can set it.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get { return (float)Host.time; } }
	}

	public enum KeyCode { None, Return, Escape, Space, LeftShift }

	public static class Input
	{
		static bool Held(string name) { return Host.inputs.TryGetValue(name, out var s) && s.held; }

		static bool Down(string name)
		{
			return Host.inputs.TryGetValue(name, out var s) && s.held && s.frame == Host.frameCount;
		}

		public static bool GetButton(string buttonName) { return Held(buttonName); }
		public static bool GetButtonDown(string buttonName) { return Down(buttonName); }
		public static bool GetKey(KeyCode key) { return Held(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return Down(key.ToString()); }
		public static bool GetKeyDown(string name) { return Down(name); }

		/// <summary>
		/// The axis comes back exactly as the host set it, with no smoothing, and GetAxisRaw below
		/// gives the same value; Unity smooths keyboard axes in GetAxis and leaves them unsmoothed
		/// only in GetAxisRaw.
		/// </summary>
		public static float GetAxis(string axisName) { return Host.axes.TryGetValue(axisName, out float v) ? v : 0; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		public static bool anyKey { get { return Host.inputs.Keys.Any(Held); } }
		public static bool anyKeyDown { get { return Host.inputs.Keys.Any(Down); } }
	}

	/// <summary>Floats by key, in memory; a missing key reads 0.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public static float GetFloat(string key) { return floats.TryGetValue(key, out float v) ? v : 0; }
		public static void SetFloat(string key, float value) { floats[key] = value; }
		public static void DeleteAll() { floats.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static void Quit() { Host.quit = true; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public static class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}

	/// <summary>A scene load under way: progress stops at 0.9 while activation is held back.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal bool additive;
		public bool allowSceneActivation { get; set; } = true;
		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal void Advance()
		{
			// Progress jumps to 0.9 on the first frame after the load is asked for, and the scene
			// loads on a later frame once activation is allowed; in Unity progress climbs while
			// the scene loads.
			if (progress < 0.9f) { progress = 0.9f; return; }
			if (!allowSceneActivation) return;
			Host.loads.Remove(this);
			Host.LoadScene(scene, additive);
			progress = 1;
			isDone = true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static string activeScene = "";

		public static Scene GetActiveScene() { return new Scene { name = activeScene }; }

		public static void LoadScene(string sceneName) { Host.LoadScene(sceneName, false); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			var op = new AsyncOperation { scene = sceneName, additive = mode == LoadSceneMode.Additive };
			Host.loads.Add(op);
			return op;
		}
	}
}

namespace UnityEngine
{
	/// <summary>AddComponent adds the required component first when the object lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	/// <summary>An inspector heading; nothing here reads it.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}
}
