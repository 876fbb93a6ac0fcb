/*
 * Breaks a barrel in timed steps. BarrelBreak plays the Barrel clip at the saved SFX volume, waits
 * 0.2 s and plays Break. After a further breakTime it disables the barrel's box colliders and
 * spawns the Rum and/or Ammo prefab one unit above it.
 */
using UnityEngine;
using System.Collections;

public class c : MonoBehaviour {
	public Animator animator;

	public float breakTime = 0.183F;
	public AudioClip Barrel;
	public Transform Rum;
	public Transform Ammo;
	public bool rumInside;
	public bool ammoInside;
	private float volume;
	
	// Use this for initialization
	void Start () {
		animator = GetComponent (typeof(Animator)) as Animator;
	}

	public virtual IEnumerator BarrelBreak (float amount)
	{
		volume = PlayerPrefs.GetFloat ("SFX");
		GetComponent<AudioSource>().PlayOneShot(Barrel, volume);
		yield return new WaitForSeconds (0.2F);
		animator.Play ("Break");
		yield return new WaitForSeconds (breakTime);
		// Colliders stay enabled until the break animation has run, so the barrel keeps blocking
		// until then. Every BoxCollider on the object is turned off.
		BoxCollider[] myColliders = this.gameObject.GetComponents<BoxCollider>();
		for (int i = 0, n = myColliders.Length; i < n; ++i) {
			myColliders[i].enabled = false;
		}
		if (rumInside == true) {
			Transform clone;
			clone = Instantiate (Rum, transform.position + Vector3.up, transform.rotation);
			// Parenting makes each drop move with the barrel and be destroyed along with it.
			clone.transform.parent = this.gameObject.transform;
		}
		
		if (ammoInside == true) {
			Transform clone2;
			clone2 = Instantiate (Ammo, transform.position + Vector3.up, transform.rotation);
			clone2.transform.parent = this.gameObject.transform;
		}
	}
}
