/*
 * Moves the object left at speed units per second until its local x reaches leftPos, then jumps it
 * back to restartPos.
 */
using UnityEngine;

[System.Serializable]
public class Scrolling : MonoBehaviour {
	
	public float speed;
	public float leftPos;
	public float restartPos;
	
	public virtual void Update ()
	{
		if(transform.localPosition.x > leftPos) {
			transform.Translate(speed * Time.deltaTime * Vector3.left);
		}
		
		// Checked after the move, so the jump happens in the same frame the limit is crossed.
		if(transform.localPosition.x <= leftPos) {
			Vector3 position = transform.localPosition;
			position.x = restartPos;
			transform.localPosition = position;
		}
	}
}
