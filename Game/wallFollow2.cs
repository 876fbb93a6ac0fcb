/*
 * Each frame reads the Camera1 component on the main camera and copies its flags and player. It
 * keeps this object ten units left of that player on x. Its collider is turned off while detection
 * or the boss is active.
 */
using UnityEngine;

[System.Serializable]
public class wallFollow2 : MonoBehaviour {
	
	public Transform target;
	public bool bossEnabled;
	public bool detected;
	private Collider myCollider;
	private GameObject CameraScript;
	
	public virtual void Start()
	{
		CameraScript = GameObject.FindGameObjectWithTag("MainCamera");
		myCollider = gameObject.GetComponent<Collider>();
	}
	
	public virtual void Update ()
	{
		Camera1 script = CameraScript.GetComponent<Camera1>();
		
		bossEnabled = script.bossEnabled;
		detected = script.detected;
		target = script.player.transform;
		
		//Move
		transform.position = target.position + new Vector3(-10,0,0);
		
		// The two conditions are exact opposites, so the collider state is set again every frame.
		if(detected == true || bossEnabled == true) {
			myCollider.enabled = false;
		}
		if(detected == false && bossEnabled == false) {
			myCollider.enabled = true;
		}
	}
}
