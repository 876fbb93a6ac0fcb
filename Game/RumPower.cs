/*
 * Single-use pickup: when either hero enters its trigger, it grants both powerup messages to that
 * hero, plays a sound and destroys itself.
 */
using UnityEngine;
[System.Serializable]
public class RumPower : MonoBehaviour {
		private GameObject SFX;
		
		private float rum;
		
		public GameObject RumTutorial;
		
		public virtual void Start() {
				RumTutorial = GameObject.FindGameObjectWithTag("RumTutorial");
				SFX = GameObject.FindGameObjectWithTag("SFX");
		}
		
		public virtual void OnTriggerEnter(Collider other) {
				if (other.gameObject.tag == "Player" || other.gameObject.tag == "Player2") {
						// The key reads 0 until set, so the tutorial shows on the first pickup
						// only and never again once stored as 1.
						rum = PlayerPrefs.GetFloat("rum");
						if (rum == 0f) {
								RumTutorial.SendMessage("Tutorial", null, SendMessageOptions.DontRequireReceiver);
								PlayerPrefs.SetFloat("rum", 1f);
						}
						other.SendMessage("attackPowerup", null, SendMessageOptions.DontRequireReceiver);
						other.SendMessage("StrengthPowerup", null, SendMessageOptions.DontRequireReceiver);
						SFX.SendMessage("Rum", null, SendMessageOptions.DontRequireReceiver);
						UnityEngine.Object.Destroy(gameObject);
				}
		}
}
