/*
 * Counts, each frame, the colliders tagged "Player" or "Player2" inside a sphere of the given
 * radius around this object. The count is reset to 0 before each Scan, so it never carries over
 * between frames.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BossScanner : MonoBehaviour
{
	public object hitColliders;
	public Vector3 center;
	public float player;
	public float radius;
	public virtual void Update ()
	{
		this.hitColliders = Physics.OverlapSphere(this.transform.position, this.radius);
		this.player = 0;
		this.Scan();
	}
	
	public virtual void Scan ()
	{
		foreach (Collider collider1 in (IEnumerable)this.hitColliders) {
			if(((collider1.gameObject.tag == "Player") || (collider1.gameObject.tag == "Player2"))){
				this.player += 1;
			}
		}
	}
}
