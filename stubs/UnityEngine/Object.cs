// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, coroutines): plain C# that keeps the state the game's scripts read back.
// Frames, scenes and input are driven by the host's part in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsGone(Object o) { return o is null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsGone(a) || IsGone(b)) return IsGone(a) && IsGone(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsGone(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (IsGone(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			// Only a GameObject or a Component can be copied here: any other Object fails this
			// cast with an InvalidCastException, whereas Unity's Instantiate also copies other
			// kinds of Object.
			GameObject root = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject clone = root.CloneTree(map);
			clone.name = root.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return map[original];
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		/// <summary>The object goes at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (!IsGone(obj)) Host.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			// For a child object this marks its root, so the whole tree survives a load; Unity
			// keeps only root objects and logs a warning when given a child.
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		internal bool isPrefab;
		bool selfActive = true;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeSelf { get { return selfActive; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isPrefab || !selfActive) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			List<MonoBehaviour> before = Behaviours(true).Where(b => b.gameObject.activeInHierarchy).ToList();
			selfActive = value;
			// Going inactive calls no OnDisable here, and on activation a script that never woke
			// waits for the next Host frame's Awake; Unity calls OnDisable on deactivation and
			// Awake at once on activation.
			if (value)
			{
				foreach (MonoBehaviour b in Behaviours(true))
					if (!before.Contains(b) && b.awoken && b.enabled && b.gameObject.activeInHierarchy) b.Call("OnEnable");
			}
			else
				foreach (MonoBehaviour b in before) Host.StopCoroutines(b, null);
		}

		/// <summary>The MonoBehaviours on this object and, with children, on those below it.</summary>
		internal IEnumerable<MonoBehaviour> Behaviours(bool children)
		{
			foreach (Component c in components.ToList())
				if (c is MonoBehaviour m) yield return m;
			if (children)
				foreach (Transform t in transform.children.ToList())
					foreach (MonoBehaviour m in t.gameObject.Behaviours(true)) yield return m;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			// Awake and OnEnable are not called here: they run at the start of the next Host
			// frame, whereas Unity calls them during AddComponent on an active object.
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			return c;
		}

		internal void RemoveComponent(Component c) { components.Remove(c); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method on every MonoBehaviour of this object that has one; a receiver's
		/// exception is logged as in the frame loop, and the others and the sender go on.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (MonoBehaviour b in Behaviours(false))
					if (!b.destroyed && MonoBehaviour.Methods(b.GetType(), methodName).Length > 0)
					{
						received = true;
						Host.Safely(() => b.Call(methodName, value, true));
					}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			// Matches the whole name only; Unity's Find also takes a path with "/" and searches by
			// hierarchy.
			return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, as does one that no object
			// carries; Unity throws a UnityException for an undefined tag.
			return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		/// <summary>Copies this object, its components (field values) and its children; references
		/// inside the copied tree point at the copies.</summary>
		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			GameObject root = CopyTree(map, null);
			foreach (Object copy in map.Values)
				if (copy is Component c && !(c is Transform)) RemapFields(c, map);
			return root;
		}

		GameObject CopyTree(Dictionary<Object, Object> map, Transform parent)
		{
			var go = new GameObject(name) { tag = tag, layer = layer, selfActive = selfActive };
			map[this] = go;
			map[transform] = go.transform;
			go.transform.CopyLocal(transform);
			if (parent != null) go.transform.SetParentLocal(parent);
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				// MemberwiseClone copies every field, private and non-serialized ones included;
				// Unity's Instantiate copies only serialized fields.
				var copy = (Component)c.ShallowCopy();
				copy.ResetForCopy();
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in transform.children)
				child.gameObject.CopyTree(map, go.transform);
			return go;
		}

		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					// Only fields that hold an Object or an array of Objects are pointed at the
					// copies; a List field keeps the same list instance, with its references into
					// the original tree, whereas Unity also remaps references held in serialized
					// lists.
					if (v is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(c, copy);
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var arr = (Array)a.Clone();
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue(i) is Object e && map.TryGetValue(e, out Object ec)) arr.SetValue(ec, i);
						f.SetValue(c, arr);
					}
				}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal virtual void ResetForCopy() { destroyed = false; }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				// Setting false calls no OnDisable here, and setting true calls only OnEnable;
				// Unity calls OnDisable when an enabled script is disabled.
				if (value && this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) m.Call("OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		internal override void ResetForCopy()
		{
			base.ResetForCopy();
			awoken = false;
			started = false;
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(k => k.GetBaseDefinition() == m.GetBaseDefinition())).ToList());
			return methods[(type, name)] = list.ToArray();
		}

		/// <summary>Calls a method of this script by name, as the engine and SendMessage do. A method
		/// that returns IEnumerator runs as a coroutine. Returns whether there was one.</summary>
		internal bool Call(string methodName, object value = null, bool hasValue = false)
		{
			MethodInfo[] found = Methods(GetType(), methodName);
			if (found.Length == 0) return false;
			MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == (hasValue && value != null ? 1 : 0)) ?? found[0];
			if (Invoke(m, value) is IEnumerator routine) StartCoroutine(routine, methodName);
			return true;
		}

		/// <summary>Calls the method with the value converted to its parameter, if it has one; the
		/// script's own exception comes out, not the reflection wrapper.</summary>
		object Invoke(MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? new object[0] : new[] { Convert(value, ps[0].ParameterType) };
			try { return m.Invoke(this, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		static object Convert(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && type.IsPrimitive) return System.Convert.ChangeType(value, type);
			return value;
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine((IEnumerator)Invoke(Methods(GetType(), methodName).First(), value), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			var co = new Coroutine { owner = this, methodName = methodName, routine = routine };
			Host.coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(string methodName) { Host.StopCoroutines(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly double seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: what it waits for and whether it has finished.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal bool done;
		object waitingFor;
		double resumeAt, tolerance;
		int resumeFrame;

		internal bool Ready()
		{
			switch (waitingFor)
			{
				case Coroutine c: return c.done;
				case AsyncOperation a: return a.isDone;
				case WaitForSeconds _: return Host.time >= resumeAt - tolerance;
				default: return Host.frameCount > resumeFrame;
			}
		}

		internal void Step()
		{
			if (done) return;
			if (!routine.MoveNext()) { done = true; return; }
			waitingFor = routine.Current;
			resumeFrame = Host.frameCount;
			if (waitingFor is WaitForSeconds w)
			{
				resumeAt = Host.time + w.seconds;
				tolerance = w.seconds * 1e-6;
			}
			if (waitingFor is IEnumerator nested) waitingFor = owner.StartCoroutine(nested);
		}
	}
}
