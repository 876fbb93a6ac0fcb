/*
 * Raises a shield on the side the hero faces while the "L22" trigger or Space is held. shieldOn is
 * shared with movement2 for speed and animation. shieldBreak disables shielding for brokenTime
 * seconds and removes this hero's shields.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Shield2 : MonoBehaviour {
		public Transform rightShield;
		
		public Transform leftShield;
		
		public bool shieldOn;
		
		public bool facingRight;
		
		public bool broken;
		
		public float brokenTime;
		
		public GameObject shieldIndicator;
		
		public Flip2 targetScript;
		
		public virtual void Update() {
				facingRight = targetScript.facingRight;
				float trigger = Input.GetAxisRaw("L22");
				if (Input.GetKey(KeyCode.Space)) trigger = 1;
				// shieldOn acts as a latch, so holding the trigger spawns one shield per press,
				// not one per frame. The new shield is parented to the hero and moves with it.
				if (!(trigger <= 0) && !shieldOn && facingRight == true && !broken) {
						shieldOn = true;
						Transform rightInstance = UnityEngine.Object.Instantiate(rightShield, this.transform.position, this.transform.rotation);
						rightInstance.transform.parent = gameObject.transform;
				}
				if (!(trigger <= 0) && !shieldOn && !facingRight && !broken) {
						shieldOn = true;
						Transform leftInstance = UnityEngine.Object.Instantiate(leftShield, this.transform.position, this.transform.rotation);
						leftInstance.transform.parent = gameObject.transform;
				}
				// Releasing clears the latch, which allows a new shield on the next press.
				if (!(trigger > 0)) shieldOn = false;
		}
		
		public virtual IEnumerator shieldBreak() {
				broken = true;
				shieldIndicator.SetActive(true);
				shieldOn = false;
				destroyShield();
				// brokenTime defaults to 4 seconds. The indicator stays on for that whole time.
				yield return new WaitForSeconds(brokenTime);
				broken = false;
				shieldIndicator.SetActive(false);
		}
		
		public virtual void destroyShield() {
				// Removes this hero's own shields, the "Shield" objects parented to it.
				GameObject[] shields = GameObject.FindGameObjectsWithTag("Shield");
				for (int i = 0; i < shields.Length; i++) if (shields[i].transform.parent == transform) UnityEngine.Object.Destroy(shields[i]);
		}
		
		public Shield2() {
				brokenTime = 4;
		}
}
