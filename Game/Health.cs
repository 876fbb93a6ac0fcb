using UnityEngine;
using System.Collections;

[System.Serializable]
public class Health : MonoBehaviour
{
	//This script deals damage and knockbacks the enemies and also deals with the character death of the enemy//

	//health//
	public float health = 100f;//total health of the enemy//
	public Animator animator;//animator//
	public float damageTime = 0.183f;//the amount of time health is being taken away//
	public bool dead;//check if enemy is already dead//
	public bool boss;//check if enemy is is a boss or generic mob//

	//Damages//
	//player 1//
	public float LightHit;
	public float StrongHit;
	public float PistolHit;

	//player 2//
	public float LightHit2;
	public float StrongHit2;
	public float PistolHit2;

	//Player GameObjects//
	public GameObject Hero;
	public GameObject Hero2;

	//Deal EXP//
	public float expAmount;//amount of exp to give to player//

	//store SFX info//
	private GameObject SFX;

	//knock distance for the player in which the enemy has been attacked//
	public float knockDistance;


	//get player hit//
	private float playerHit;

	//hits whose timer still runs//
	private int hitsHeld;

	//fetch players//
	private float players;
	private float firstPlayer;

	public void Start ()
	{
		//FETCH SFX//
		this.SFX = GameObject.FindGameObjectWithTag ("SFX");
		
		//fetch animator
		animator = (Animator)GetComponent (typeof(Animator));

		//fetch players//
		players = PlayerPrefs.GetFloat ("players");
		firstPlayer = PlayerPrefs.GetFloat ("firstPlayer");


		//increase mob exp and boss health if player 2 is played//
		if (players == 2 && boss == false)
			expAmount = expAmount * 1.5f;
		if (players == 2 && boss == true)
			health = health * 1.5f;
	}

	public void Update ()
	{

		// Hit values are re-read from the Attack scripts every frame. They overwrite inspector
		// values, and they, not the amount arguments, decide the damage taken.
		if (players == 2 || firstPlayer == 1) {
			//find player//
			Hero = GameObject.FindGameObjectWithTag ("Player");

			//connect to Attack script for damages//
			Attack myScript = (Attack)Hero.GetComponent (typeof(Attack));

			//get damage scores//
			LightHit = myScript.LightHit;
			StrongHit = myScript.StrongHit;
			PistolHit = myScript.PistolHit;
		}

		if (players == 2 || firstPlayer == 2) {
			//find player//
			Hero2 = GameObject.FindGameObjectWithTag ("Player2");

			//connect to Attack script for damages//
			Attack2 myScript = (Attack2)Hero2.GetComponent (typeof(Attack2));

			//Find playerhealth//
			PlayerHeath2 playerHealth2 = (PlayerHeath2)Hero2.GetComponent (typeof(PlayerHeath2));

			//is player 2 dead
			if (playerHealth2.health > 0) {
				//get damage scores//
				LightHit2 = myScript.LightHit;
				StrongHit2 = myScript.StrongHit;
				PistolHit2 = myScript.PistolHit;
			}
		}

		//When the health <= 0//
		if (health <= 0 && !dead) {
			dead = true;
			//die//
			StartCoroutine (Death ());
		}

	}

	//use timer so that animation maxes out long enough on being attacked//
	public IEnumerator wait ()
	{
		// Each hit starts its own timer; only the last one running clears "Anim".
		hitsHeld++;
		yield return new WaitForSeconds (damageTime);
		if (--hitsHeld == 0)
			animator.SetBool ("Anim", false);
	}

	//Knockback effect for player 1//
	public void knockback ()
	{
		//left//
		if (playerHit == 1)
			if (transform.position.x > Hero.transform.position.x) {
				float z = transform.position.x + knockDistance;
				Vector3 Vector = transform.position;
				Vector.x = z;
				transform.position = Vector;
			}
		//right//
		if (playerHit == 1)
			if (transform.position.x < Hero.transform.position.x) {
				float x = transform.position.x - knockDistance;
				Vector3 myTransform = transform.position;
				myTransform.x = x;
				transform.position = myTransform;
			}

		//Knockback effect for player 2//

		//left//
		if (playerHit == 2) 
			if (transform.position.x > Hero2.transform.position.x) {
				float z = transform.position.x + knockDistance;
				Vector3 Vector = transform.position;
				Vector.x = z;
				transform.position = Vector;
			}
		//right//
		if (playerHit == 2)
			if (transform.position.x < Hero2.transform.position.x) {
				float x = transform.position.x - knockDistance;
				Vector3 myTransform = transform.position;
				myTransform.x = x;
				transform.position = myTransform;
			}
	}
		
	//Player 1 attacked with a light weapon//
	public void LightDamage (float amount)
	{
		
		//Fetch if animator Death is true or false//
		if (animator.GetBool ("Death") == false) {
			
			//player 1 is attacking//
			playerHit = 1;

			//knockback//
			knockback ();

			//take away light hit health//
			health -= LightHit;

			//activate hit animation//
			animator.SetBool ("Anim", true);

			StartCoroutine (wait ());
		}
	}

	//attacked with a strong attack//
	public void StrongDamage (float amount)
	{
		
		//Fetch if animator Death is true or false//
		if (animator.GetBool ("Death") == false) {
			
			//player 1 is attacking//
			playerHit = 1;

			//knockback//
			knockback ();

			//take away strong hit health//
			health -= StrongHit;

			//activate hit animation//
			animator.SetBool ("Anim", true);

			StartCoroutine (wait ());
		}
	}

	//attack with pistol//
	public void PistolDamage (float amount)
	{
		
		//Fetch if animator Death is true or false//
		if (animator.GetBool ("Death") == false) {
			
			//player 1 in attacking//
			playerHit = 1;

			//knockback//
			knockback ();

			//take away pistol hit hp//
			health -= PistolHit;

			//activate hit animation//
			animator.SetBool ("Anim", true);

			//PLAY HIT SOUND//
			this.SFX.SendMessage ("Hit", null, SendMessageOptions.DontRequireReceiver);

			StartCoroutine (wait ());
		}
	}

	//attacked by Player 2's light hit//
	public void LightDamage2 (float amount)
	{
		//Fetch if animator Death is true or false//
		if (animator.GetBool ("Death") == false) {

			//player 2 is attacking//
			playerHit = 2;

			//Knockback
			knockback ();

			//take away light hit health//
			health -= LightHit2;

			//activate hit animation//
			animator.SetBool ("Anim", true);
			StartCoroutine (wait ());
		}
	}

	//attacked with a strong attack//
	public void StrongDamage2 (float amount)
	{
		//Fetch if animator Death is true or false//
		if (animator.GetBool ("Death") == false) {

			//player 2 is attacking//
			playerHit = 2;

			//knockback//
			knockback ();

			//take away strong hit health//
			health -= StrongHit2;

			//activate hit animation//
			animator.SetBool ("Anim", true);

			StartCoroutine (wait ());
		}
	}

	//attack with pistol//
	public void PistolDamage2 (float amount)
	{
		//Fetch if animator Death is true or false//
		if (animator.GetBool ("Death") == false) {
			
			//player 2 is attacking//
			playerHit = 2;

			//knockback//
			knockback ();

			//take away pistol hit hp//
			health -= PistolHit2;

			//activate hit animation//
			animator.SetBool ("Anim", true);

			//PLAY HIT SOUND//
			this.SFX.SendMessage ("Hit", null, SendMessageOptions.DontRequireReceiver);

			StartCoroutine (wait ());
		}
	}

	////Enemy Death State//
	public IEnumerator Death ()
    {
		//knockback//
		knockback ();
		// Calling it twice doubles the push away from the last hitter; knockDistance 1 moves 2
		// units. If no hit was recorded, playerHit is 0 and nothing moves.
		knockback ();
	
		//Activate animation//
		animator.SetBool("Death", true);
		animator.SetBool("Anim", true);

        //Enemy tag is now switched//
        gameObject.tag = "Dead";

        //add delay//
        yield return new WaitForSeconds(0.2f);    
        
        //activate explosion as finishing move//
		animator.Play ("DEATH");

		//give player exp//
		if (playerHit == 1 && boss == false)
			Hero.SendMessage ("gainExp", expAmount, SendMessageOptions.DontRequireReceiver);
		
		//give player2 exp//
		if (playerHit == 2 && boss == false)
			Hero2.SendMessage ("gainExp", expAmount, SendMessageOptions.DontRequireReceiver);

		//give both players exp if enemy is a boss//
		if (boss == true) {
			if (players == 2 || firstPlayer == 1)
				Hero.SendMessage ("gainExp", expAmount, SendMessageOptions.DontRequireReceiver);
			if (players == 2 || firstPlayer == 2)
				Hero2.SendMessage ("gainExp", expAmount, SendMessageOptions.DontRequireReceiver);
		}

		//remove all colliders//
		BoxCollider[] myColliders = gameObject.GetComponents<BoxCollider> ();
		foreach (BoxCollider colliders in myColliders) {
			colliders.enabled = false;
		}




		//if enemy is not a boss, delay death enemy with fade and remove enemy//
		if (boss == false) {
			
			//fetch sprite render//
			SpriteRenderer sprite = (SpriteRenderer)GetComponent (typeof(SpriteRenderer));

			//Half second//
			yield return new WaitForSeconds (0.5f);

			//move sprite to back//
			sprite.sortingOrder = 1;

			//Pause for whatever time the explosion lasts//

			yield return new WaitForSeconds (10);

			//Destroy the entire enemy//
			Destroy (gameObject);
		}
	}




}
