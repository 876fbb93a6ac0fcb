/*
 * Rocks the object back and forth, reversing when world z passes topHeight or bottomHeight. Start
 * picks whether the motion runs along the local up and down axis or the forward and back axis.
 */
using UnityEngine;

[System.Serializable]
public class ShipRock : MonoBehaviour {
	
	public float speed;
	/// <summary>
	/// Starts false, so the first frames move in the downward direction.
	/// </summary>
	private bool movingUp;
	public float topHeight;
	public float bottomHeight;
	
	//INVERT?
	public bool invert;
	private Vector3 moveUp;
	private Vector3 moveDown;
	
	public virtual void Start()
	{
		if(invert == true) {
			moveUp = Vector3.up;
			moveDown = Vector3.down;
		}
		if(invert == false) {
			moveUp = Vector3.forward;
			moveDown = Vector3.back;
		}
	}

	
	public virtual void Update ()
	{
		if(movingUp) {
			transform.Translate(speed * Time.deltaTime * moveUp);
			
			// The limits are compared with world z even when invert makes the motion run along
			// local y.
			if(transform.position.z >= topHeight) {
				movingUp = false;
			}
		}
		else {
			transform.Translate(speed * Time.deltaTime * moveDown);
			
			if(transform.position.z <= bottomHeight) {
				movingUp = true;
			}
		}
	}
}
