/*
 * Each frame copies the boss and detection flags from the Camera1 component on the main camera. It
 * places this wall at a fixed offset from the camera, on its left or right according to leftwall.
 */
using UnityEngine;

[System.Serializable]
public class wallFollow : MonoBehaviour {
	
	/// <summary>
	/// The default offsets put the wall ten units either side of the camera on x.
	/// </summary>
	public Vector3 left = new Vector3(-10,0,0);
	public Vector3 right = new Vector3(10,0,0);
	public bool leftwall;
	public bool bossEnabled;
	public bool detected;
	private Collider myCollider;
	public GameObject CameraScript;
	
	public virtual void Start()
	{
		CameraScript = GameObject.FindGameObjectWithTag("MainCamera");
		myCollider = gameObject.GetComponent<Collider>();
	}
	
	public virtual void Update ()
	{
		// Looked up every frame, relying on the camera object found in Start.
		Camera1 script = CameraScript.GetComponent<Camera1>();
		
		bossEnabled = script.bossEnabled;
		detected = script.detected;
		
		if(leftwall == true) {
			transform.position = CameraScript.transform.position + left;
		}
		if(leftwall == false) {
			transform.position = CameraScript.transform.position + right;
		}
	}
}
