using UnityEngine; 
 
[System.Serializable] 
public class Follow:MonoBehaviour

{ 
	// This script makes the enemy follow the target's position at all times
	public Transform target; 
 
	public void Update ()

	{//set the enemy to the target's position//

		// Fetch the target's position.
		Vector3 targetPos = target.position; 
		// The whole position is copied each frame, z included, so this object keeps no offset from
		// the target.
		transform.position = targetPos;
	}
}
