/*
 * Turns bullet trigger hits into messages on this object. A collider tagged Bullet or Bullet2
 * triggers one of two message sets, each passing damage and adding Flash, and the bullet is then
 * destroyed; DontRequireReceiver lets objects without a matching handler ignore any message.
 */
using UnityEngine;

[System.Serializable]
public class BulletDetection : MonoBehaviour {
	public float damage;
	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Bullet") {
			gameObject.SendMessage ("HitDamage3", damage, SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage ("Flash", SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage ("PistolDamage", damage, SendMessageOptions.DontRequireReceiver);
			Destroy (other.gameObject);
		}
		if (other.gameObject.tag == "Bullet2") {
			gameObject.SendMessage ("HitDamage32", damage, SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage ("Flash", SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage ("PistolDamage2", damage, SendMessageOptions.DontRequireReceiver);
			Destroy (other.gameObject);
		}
	}
}
