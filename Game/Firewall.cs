using UnityEngine;

[System.Serializable]
public class Firewall : MonoBehaviour
{
	//This script activates a firewall animation and deals damage to either player if they collide with it. Knocks them left in the direction that the boss is facing//

	//Player GameObjects//
	public GameObject player1;
	public GameObject player2;

	//damage//
	public float damage;//firewall damage//
	public bool knockleft = true;//knockback//

	//fetch players//
	private float players;
	private float firstPlayer;

	//animator//
	private Animator animator;

	public void Start ()
	{
		//fetch animator
		animator = (Animator)GetComponent (typeof(Animator));

		//PlayerPrefs//

		//fetch players//
		players = PlayerPrefs.GetFloat ("players");
		firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
		//search game for players//
		if (players == 2 || firstPlayer == 1)
			player1 = GameObject.FindGameObjectWithTag ("Player");
		if (players == 2 || firstPlayer == 2)
			player2 = GameObject.FindGameObjectWithTag ("Player2");
	}


	//If any player has collided with the firewall//
	public void OnTriggerEnter (Collider other)
	{

		Debug.Log ("COLLISION");

		//If they are colliding with the first player//
		if (other.tag == "Player") {

			// Damage is sent to the player found in Start, not to the collider that entered.
			player1.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);

			// With knockleft set, the push is always "shortleft", whichever side the player came
			// from.
			if (knockleft == true)
				player1.SendMessage ("shortleft", null, SendMessageOptions.DontRequireReceiver);

		}

		//if they are colliding with the 2nd player//
		if (other.tag == "Player2") {

			player2.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);

			if (knockleft == true)
				player2.SendMessage ("shortleft", null, SendMessageOptions.DontRequireReceiver);
		}

	}

	//Activate Fade animation//
	public void Fade ()
	{
		// Play jumps straight to the FADE state without a transition.
		animator.Play ("FADE");

	}
}
