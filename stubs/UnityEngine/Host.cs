// The host's part of the engine stand-in, which Unity has no name for: it runs frames, plays the
// input device, loads (empty) scenes and keeps what a test reads back that the scripts only write.
// Test code and the README's example drive the scripts through it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static readonly Dictionary<string, (bool held, int frame)> inputs = new Dictionary<string, (bool, int)>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static double time;
		internal static int frameCount;
		static double fixedTimeLeft;

		/// <summary>Every scene loaded, in order (additive ones too).</summary>
		public static readonly List<string> loadedScenes = new List<string>();

		/// <summary>Whether Application.Quit was called.</summary>
		public static bool quit;

		/// <summary>Exceptions the scripts threw; the engine logs them and goes on, and so does this.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		/// <summary>Clears everything for the next test: objects, time, input, saves and scenes.</summary>
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			loads.Clear();
			inputs.Clear();
			axes.Clear();
			loadedScenes.Clear();
			errors.Clear();
			time = 0;
			frameCount = 0;
			fixedTimeLeft = 0;
			quit = false;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			PlayerPrefs.DeleteAll();
			SceneManagement.SceneManager.activeScene = "";
			Physics.Reset();
			Screen.width = 1920;
			Screen.height = 1080;
		}

		/// <summary>Makes an object an asset: it takes no part in the scene, and Instantiate copies it.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			return go;
		}

		/// <summary>Holds or releases a button or key by name ("Roll", "joystick 2 button 0", ...).
		/// GetButtonDown/GetKeyDown see a press only in the next frame.</summary>
		public static void SetButton(string name, bool held)
		{
			inputs.TryGetValue(name, out var old);
			if (held && !old.held) inputs[name] = (true, frameCount + 1);
			else if (!held) inputs[name] = (false, old.frame);
		}

		public static void SetKey(KeyCode key, bool held) { SetButton(key.ToString(), held); }

		/// <summary>Sets an axis ("Horizontal", "L2", ...) until it is set again.</summary>
		public static void SetAxis(string name, float value) { axes[name] = value; }

		/// <summary>Runs frames of the given length for about the given real time.</summary>
		public static void Run(float seconds, float frame = 1 / 60f)
		{
			for (double t = 0; t < seconds - 1e-6; t += frame) Frame(frame);
		}

		/// <summary>One frame: starts, fixed steps with physics, Update, coroutines, cameras, then
		/// scene loads and the destroys asked for during the frame.</summary>
		public static void Frame(float seconds = 1 / 60f)
		{
			frameCount++;
			double scaled = seconds * (double)Time.timeScale;
			time += scaled;
			StartPending();
			fixedTimeLeft += scaled;
			while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-9)
			{
				fixedTimeLeft -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Running()) Safely(() => b.Call("FixedUpdate"));
				Physics.Simulate();
			}
			Time.deltaTime = (float)scaled;
			foreach (MonoBehaviour b in Running()) Safely(() => b.Call("Update"));
			foreach (AsyncOperation op in loads.ToList()) op.Advance();
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.owner.destroyed) continue;
				if (co.Ready()) Safely(co.Step);
			}
			coroutines.RemoveAll(co => co.done || co.owner.destroyed);
			foreach (Camera cam in Active<Camera>())
				if (cam.enabled)
					foreach (MonoBehaviour b in cam.gameObject.Behaviours(false)) Safely(() => b.Call("OnPreCull"));
			DestroyQueued();
		}

		/// <summary>The components of a type on the active objects, as they stand now.</summary>
		internal static List<T> Active<T>()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToList();
		}

		internal static void Safely(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				errors.Add(e);
				Debug.LogError(e);
			}
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return Active<MonoBehaviour>().Where(b => b.started && b.enabled).ToList()
				.Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);
		}

		static void StartPending()
		{
			List<MonoBehaviour> all = Active<MonoBehaviour>();
			foreach (MonoBehaviour b in all.Where(b => !b.awoken))
			{
				b.awoken = true;
				Safely(() => b.Call("Awake"));
				if (b.enabled && !b.destroyed) Safely(() => b.Call("OnEnable"));
			}
			foreach (MonoBehaviour b in all.Where(b => !b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy))
			{
				b.started = true;
				Safely(() => b.Call("Start"));
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == owner && (methodName == null || co.methodName == methodName)) co.done = true;
		}

		internal static void LoadScene(string name, bool additive)
		{
			loadedScenes.Add(name);
			if (additive) return;
			SceneManagement.SceneManager.activeScene = name;
			destroyQueue.AddRange(objects.Where(g => g.transform.parent == null && !g.keptOnLoad && !g.isPrefab));
		}

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o.destroyed) continue;
				if (o is GameObject go) DestroyTree(go);
				else if (o is Component c && !(c is Transform))
				{
					c.destroyed = true;
					c.gameObject.RemoveComponent(c);
				}
			}
			coroutines.RemoveAll(co => co.owner.destroyed);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
			go.transform.SetParentLocal(null);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}
	}
}
