/*
 * Counts enemy colliders in a sphere around this object every frame and sets or clears
 * wallsActive, sending stopCamera or cameraFollow to the camera and background objects. Each
 * Enemy-tagged collider adds 0.5, so with wallAmount 3, six colliders set it; bossWall keeps it
 * set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Detector : MonoBehaviour {
	public GameObject camera1;
	public GameObject background;
	public object hitColliders;
	public Vector3 center;
	public float enemies;
	public float radius;
	public int wallAmount;
	public int wallBreak;
	public bool bossEnabled;
	public bool wallsActive;
	public GameObject[] walls;

	void Update () {
		hitColliders = Physics.OverlapSphere (transform.position, radius);
		enemies = 0;
		Scan();
		if (enemies >= wallAmount && wallsActive == false) {
			wallsActive = true;
			camera1.gameObject.SendMessage ("stopCamera", SendMessageOptions.DontRequireReceiver);
			background.gameObject.SendMessage ("stopCamera", SendMessageOptions.DontRequireReceiver);
		}
		// This branch runs every frame while the count stays low, so cameraFollow is sent
		// repeatedly, not once.
		if (enemies < wallBreak && bossEnabled == false) {
			wallsActive = false;
			camera1.gameObject.SendMessage ("cameraFollow", SendMessageOptions.DontRequireReceiver);
			background.gameObject.SendMessage ("cameraFollow", SendMessageOptions.DontRequireReceiver);
		}
	}

	void bossWall() {
		bossEnabled = true;
		wallsActive = true;
	}

	void Scan() {
		foreach(Collider collider in (IEnumerable)hitColliders) {
			if (collider.gameObject.tag == "Enemy") enemies += 0.5f;
		}
	}
}
