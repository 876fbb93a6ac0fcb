// Stand-in for the engine's physics types: colliders, Rigidbody, CharacterController, Collision,
// RaycastHit and Physics. Members only; no physics is simulated yet.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}

	public class CharacterController : Collider
	{
		public bool isGrounded { get { return false; } }
		public void Move(Vector3 motion) { }
	}

	public class Rigidbody : Component
	{
		public float mass { get; set; } = 1;
		public Vector3 velocity { get; set; }
		public void AddForce(Vector3 force) { }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			return false;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }

		public static void IgnoreCollision(Collider collider1, Collider collider2) { }

		internal static void Simulate() { }

		internal static void Reset() { }
	}
}
