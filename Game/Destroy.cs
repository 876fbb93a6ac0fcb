/*
 * Destroys this object once its parent hero's left-trigger axis reads zero or below, unless Space
 * is held.
 */
using UnityEngine;

[System.Serializable]
public class Destroy : MonoBehaviour {
	float LTrig;

	void Update () {
		if (this.transform.parent.gameObject.tag == "Player")
			LTrig = Input.GetAxis("L2");
		if (this.transform.parent.gameObject.tag == "Player2")
			LTrig = Input.GetAxis("L22");
		if (Input.GetKey (KeyCode.Space)) LTrig = 1;
		if (LTrig <= 0)
			Destroy (gameObject);
	}
}
