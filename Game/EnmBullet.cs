using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnmBullet : MonoBehaviour
{
	//The Damage//
	public int damage = 100;

	//Timer that destroys projectile if it goes off screen//
	public float bulletTimer = 4f;

	//store last position of the projectile//
	private Vector3 lastPos;
	public Transform projectile;


	public Vector3 playerVel;

	//Face right or left//
	public Vector3 right;
	public Vector3 left;


	public void Start ()
	{
		//get position//
		lastPos = projectile.position;
		StartCoroutine (Wait ());
	}

	public void Update ()
	{

		//calculate speed over delta time//
		Vector3 deltaMove = projectile.position - lastPos;
		lastPos = projectile.position;
		// Velocity is the frame-to-frame movement over deltaTime. For example, 0.2 units in 0.02 s
		// gives 10 units/s. Only the sign of x is used, and a zero x keeps the current facing.
		playerVel = deltaMove / Time.deltaTime;

		//face right depending on velocity//
		if (playerVel.x > 0)
			transform.localScale = right;

		//face left depending on velocity//
		if (playerVel.x < 0)
			transform.localScale = left;
	}

	public void OnCollisionEnter (Collision Hit4)
	{

		//deal damage if the gameobject tag is a player//
		if (Hit4.gameObject.tag == "Player" || Hit4.gameObject.tag == "Player2") {
			// Damage goes to the object owning the hit collider, and the projectile is used up on
			// the first player it hits.
			Hit4.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
			Destroy (gameObject);
		}

		//destroy projectile if it hits a shield
		if (Hit4.gameObject.tag != "Player")
			if (Hit4.gameObject.tag == "Shield") {
				Hit4.collider.gameObject.SendMessage ("BlockNoise", damage, SendMessageOptions.DontRequireReceiver);
				Destroy (gameObject);
			}

		//destroy if it doesnt hit the intended target//
		if (Hit4.gameObject.tag != "Shield" && Hit4.gameObject.tag != "Player" && Hit4.gameObject.tag != "Player2")
			Destroy (gameObject);


	}

	//Counts down the timer until bullet gets destroyed if off screen//
	public IEnumerator Wait ()
	{
		yield return new WaitForSeconds (bulletTimer);
		//IEnumerator to start behaviour after period of time//
		Destroy (gameObject);
	}
}
