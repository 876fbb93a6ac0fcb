// Stand-in for the engine's animation, sound, rendering, camera and UI components. Nothing is
// drawn or heard: each keeps what the scripts set, and what it last played, for a test to read.
namespace UnityEngine
{
	/// <summary>An asset known by its name; a missing one is a blank placeholder.</summary>
	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();
		string state = "";

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void Play(string stateName) { state = stateName; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

		internal override void ResetForCopy()
		{
			base.ResetForCopy();
			bools = new System.Collections.Generic.Dictionary<string, bool>(bools);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		/// <summary>The host's read-back: the clip this source last played and at what volume.</summary>
		public AudioClip lastClip { get; private set; }
		public float lastVolume { get; private set; }

		public void Play()
		{
			lastClip = clip;
			lastVolume = volume;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			lastClip = clip;
			lastVolume = volume * volumeScale;
		}
	}

	public class Texture : Object { }

	public class MovieTexture : Texture
	{
		public bool loop { get; set; }
		public AudioClip audioClip { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		Material shared = new Material();
		public bool enabled { get; set; } = true;
		public Material material { get { return shared; } set { shared = value; } }

		internal override void ResetForCopy()
		{
			base.ResetForCopy();
			shared = new Material { mainTexture = shared.mainTexture };
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public int sortingOrder { get; set; }
	}

	public class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

		/// <summary>The camera on the first active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Scrollbar : MonoBehaviour
	{
		float barSize = 0.2f;
		public float size { get { return barSize; } set { barSize = System.Math.Clamp(value, 0f, 1f); } }
	}
}
