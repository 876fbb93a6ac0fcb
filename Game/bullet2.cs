/*
 * Short-lived projectile kept in the second hero's depth plane. It is destroyed after bulletTimer
 * seconds or on hitting anything not tagged "Enemy".
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class bullet2 : MonoBehaviour {
		public float bulletTimer;
		
		public Vector3 heroposition;
		
		public virtual void Start() {
				// The z value is sampled once, so the bullet keeps the hero's depth from its spawn
				// time.
				heroposition = GameObject.Find("Hero2").transform.position;
				StartCoroutine(Wait());
		}
		
		public virtual void Update() {
				Vector3 position = transform.position;
				position.z = heroposition.z;
				transform.position = position;
		}
		
		public virtual void OnCollisionEnter(Collision Hit3) {
				// Contact with an "Enemy" does not destroy the bullet here.
				if (Hit3.gameObject.tag != "Enemy") {
						print("Bullet collided with " + Hit3.gameObject.name);
						UnityEngine.Object.Destroy(gameObject);
				}
		}
		
		public virtual IEnumerator Wait() {
				yield return new WaitForSeconds(bulletTimer);
				UnityEngine.Object.Destroy(gameObject);
		}
		
		public bullet2() {
				bulletTimer = 0.25f;
		}
}
