/*
 * Runs a boss that loops through four waypoints and attacks in a fixed order. At the first point
 * it fires a missile, at the second it does a ground smash, then it dashes through the third and
 * fourth points back to the first. When the scanner reports a player in view it slaps at any point
 * in the loop. Attacks share the Anim bool and the canAttack flag, so movement pauses and attacks
 * do not stack. Hits are found by raycasts that store into the shared Hit1 field and then call
 * hitDetect.
 */
using UnityEngine;
using System.Collections;

public class MechBoss : MonoBehaviour {

	public GameObject fireWall;
	public GameObject idleBoss;

	public GameObject player1;
	public GameObject player2;
	public GameObject boss2;

	public Transform missle;

	public float smashTime = 3;
	public float speed;
	public float damage = 15;
	public float attackWait = 1;
	public float animWait;

	public bool frontAttack;
	public Animator animator;

	public float range = 1.5f;
	public float playerView;
	private bool facingRight;
	private bool shieldOn;
	private bool facingRight2;
	private bool shieldOn2;

	public bool moving = true;

	public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	private int nextTarget = 1;
	public Transform boss;

	public BossScanner targetScript;

	private float health;
	private float maxhealth;

	Vector3 lastPos;
	Vector3 bossVel;
	private bool shooting = true;

	private RaycastHit Hit1;

	Vector3 DirectionRay1;

	bool playerhit = false;
	private bool canAttack = true;

	float players;
	float firstPlayer;

	private GolemHealth targetScript4;

	GameObject SFX;

	/// <summary>
	/// Runs as a coroutine. shooting stays true for the first 3 seconds, so no missile fires during
	/// that time. Player objects are looked up only for the modes read from PlayerPrefs, and Update
	/// reads their shield scripts under the same conditions, so each lookup must succeed.
	/// </summary>
	public IEnumerator Start () {
		SFX = GameObject.FindGameObjectWithTag("SFX");
		idleBoss.SetActive(false);
		animator = GetComponent (typeof (Animator)) as Animator;
		players = PlayerPrefs.GetFloat ("players");
		firstPlayer = PlayerPrefs.GetFloat ("firstPlayer");

		if (players == 2 || firstPlayer == 1)
			player1 = GameObject.FindGameObjectWithTag("Player");
		
		if (players == 2 || firstPlayer == 2)
			player2 = GameObject.FindGameObjectWithTag("Player2");

		targetScript4 = boss2.GetComponent (typeof (GolemHealth)) as GolemHealth;
		// The full-health value is read once here and later compared against the live health to
		// scale difficulty.
		maxhealth = targetScript4.health;

		yield return new WaitForSeconds (3);
		shooting = false;
	}
		
	void Update(){

		if (players == 2 || firstPlayer == 1) {
			Shield targetScript1 = player1.GetComponent (typeof (Shield)) as Shield;
			facingRight = targetScript1.facingRight;
			shieldOn = targetScript1.shieldOn;
		}

		if (players == 2 || firstPlayer == 2) {
			Shield2 targetScript2 = player2.GetComponent (typeof (Shield2)) as Shield2;
			facingRight2 = targetScript2.facingRight;
			shieldOn2 = targetScript2.shieldOn;
		}

		playerView = targetScript.player;

		// Gives velocity in units per second from the change in position since the previous frame.
		Vector3 deltaPos = boss.position - lastPos;
		lastPos = boss.position;
		bossVel = deltaPos / Time.deltaTime;

		frontAttack = true;

		// This is the boss's local left in world space, and it is the direction every attack ray
		// is cast.
		DirectionRay1 = transform.TransformDirection (Vector3.left);

		//Moves toward target
		float step = speed * Time.deltaTime;

		// Travel to points 1 and 2 stops while an attack animation holds Anim true. Points 3 and 4
		// are reached at 2.5 times speed even during animations.
		if (nextTarget == 1 && animator.GetBool ("Anim") == false && animator.GetBool ("Death") == false)
			transform.position = Vector3.MoveTowards (transform.position, target1.position, step);

		if (nextTarget == 2 && animator.GetBool ("Anim") == false && animator.GetBool ("Death") == false)
			transform.position = Vector3.MoveTowards (transform.position, target2.position, step);

		if (nextTarget == 3  && animator.GetBool ("Death") == false)
			transform.position = Vector3.MoveTowards (transform.position, target3.position, step * 2.5f);

		if (nextTarget == 4 && animator.GetBool ("Death") == false)
			transform.position = Vector3.MoveTowards (transform.position, target4.position, step * 2.5f);
					
		// rocket sets shooting true right away, so this starts only one missile run per stop at
		// point 1.
		if (transform.position == target1.position && shooting == false)
			StartCoroutine (rocket ());

		if (transform.position == target2.position && nextTarget == 2 && canAttack == true)
			StartCoroutine (smashMove());

		if (transform.position == target3.position)
			nextTarget = 4; 

		if (transform.position == target4.position)
			nextTarget = 1; 

		health = targetScript4.health;

		// This is true when health is at or below half. For example, with maxhealth 90, health 45
		// sets speed 6 and smashTime 2. Health 30 then also passes the next check and ends at
		// speed 7 and 1.5. The later check runs second, so its values win.
		if (!(maxhealth / 2 < health)) {
			speed = 6;
			smashTime = 2;
		}

		if (!(maxhealth / 3 < health)) {
			speed = 7;
			smashTime = 1.5f;
		}

		if (playerView > 0 && canAttack == true && animator.GetBool ("Death") == false)
			StartCoroutine (Attack ());
		
		if (moving == true && animator.GetBool ("Death") == false && animator.GetBool ("Anim") == false)
			animator.Play ("WALK");
		
		// moving is updated after the WALK check above, so that check uses the previous frame's
		// value.
		if (transform.position == target1.position || transform.position == target2.position)
			moving = false;
		else
			moving = true;

		if (!moving && animator.GetBool ("Anim") == false && animator.GetBool ("Death") == false)
			animator.Play ("IDLE");
	}

	//ROCKET
	public IEnumerator rocket () {

		if (animator.GetBool ("Death") == false){
			// Clearing canAttack blocks slaps during the shot. The smashTime wait after the shot
			// keeps the boss parked at point 1 before nextTarget sends it to point 2.
			canAttack = false;
			shooting = true;
			animator.SetBool ("Anim", true);
			animator.Play ("RANGED");
			yield return new WaitForSeconds (0.75f);
			Instantiate (missle, transform.position, Quaternion.identity);

			yield return new WaitForSeconds (1.139f);
			animator.SetBool ("Anim", false);
			canAttack = true;
			yield return new WaitForSeconds (smashTime);

			nextTarget = 2;
			shooting = false;
		}

	}

	//SMASH ATTACK
	public IEnumerator smashMove () {
		// Nothing in this coroutine sets canAttack back to true. It returns to true only when a
		// later rocket or an Attack already running finishes. If Anim is already true, the body is
		// skipped and the flag stays false.
		canAttack = false;

		// raycast waits animWait before casting, so this value must be set before raycast starts.
		animWait = 0.5f;
		if (animator.GetBool ("Death") == false && animator.GetBool ("Anim") == false) {
			animator.Play ("ATTACK2");
			animator.SetBool ("Anim", true);
			StartCoroutine (raycast());
			yield return new WaitForSeconds (0.5f);

			SFX.SendMessage ("Smash", null, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds (smashTime);

			if (animator.GetBool ("Death") == false){
				animator.Play ("RESET");
				yield return new WaitForSeconds (0.2f);

				animator.SetBool ("Anim", false);
				// Attacks that follow use this shorter delay before their rays are cast.
				animWait = 0.4f;
				nextTarget = 3;
			}
		}
	}

		
	//SLAP ATTACK
	public IEnumerator Attack () {
		// canAttack stays false for 0.66 seconds plus attackWait. This rate-limits the per-frame
		// trigger in Update.
		canAttack = false;

		if (animator.GetBool ("Death") == false) {
			animator.Play ("ATTACK1");
			animator.SetBool ("Anim", true);
			StartCoroutine (raycast());
			SFX.SendMessage ("Swing", null, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds (0.66f);

			animator.SetBool ("Anim", false);
			yield return new WaitForSeconds (attackWait);

			canAttack = true;
		}
	}

	public IEnumerator raycast () {

		yield return new WaitForSeconds (animWait);

		// The rays are spread along z, at 0.6 in front and 0.8, 1.2 and 1.6 behind the boss, so a
		// strike covers a band of depth.
		Vector3 rayPositionUp = transform.position + new Vector3 (0, 0, 0.6f);
		Vector3 rayPositionDown = transform.position - new Vector3 (0, 0, 0.8f);
		Vector3 rayPositionDown2 = transform.position - new Vector3 (0, 0, 1.2f);
		Vector3 rayPositionDown3 = transform.position - new Vector3 (0, 0, 1.6f);
		Vector3 rayPosition = transform.position;
		//Debug visual
		Debug.DrawRay (rayPosition, DirectionRay1 * range, Color.blue);
		Debug.DrawRay (rayPositionUp, DirectionRay1 * range, Color.blue);
		Debug.DrawRay (rayPositionDown, DirectionRay1 * range, Color.blue);
		// 256 is bit 8. Inverting it makes the casts hit every layer except layer 8.
		int layerMask = 256;
		layerMask = ~layerMask;

		// hitDetect runs on the same call until its first yield, so it reads this ray's Hit1
		// before the next raycast overwrites it. It also sets playerhit, so later rays in the same
		// volley deal no damage.
		if (Physics.Raycast (rayPositionUp, DirectionRay1, out Hit1, range, layerMask))
			StartCoroutine (hitDetect());

		if (Physics.Raycast (rayPositionDown, DirectionRay1, out Hit1, range, layerMask))
			StartCoroutine (hitDetect());

		if (Physics.Raycast (rayPositionDown2, DirectionRay1, out Hit1, range, layerMask))
			StartCoroutine (hitDetect());

		if (Physics.Raycast (rayPositionDown3, DirectionRay1, out Hit1, range, layerMask))
			StartCoroutine (hitDetect());

	}
		
		
	public IEnumerator hitDetect(){

		// While frontAttack is true, the three branches guarded by it do not overlap across
		// shieldOn and facingRight. A body hit therefore always does damage exactly once. Blocking
		// happens only when a ray strikes a collider tagged Shield.
		if (Hit1.collider.gameObject.tag == "Player") {
			if (shieldOn == false && frontAttack == true && playerhit == false) {
				Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage ("farleft", null, SendMessageOptions.DontRequireReceiver);
			}
			if (frontAttack == true && facingRight == false && shieldOn == true && playerhit == false) {
				Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage ("farleft", null, SendMessageOptions.DontRequireReceiver);
			}
			if (frontAttack == false && facingRight == true && shieldOn == true && playerhit == false) {
				Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage ("farleft", null, SendMessageOptions.DontRequireReceiver);
			}
			if (frontAttack == true && shieldOn == true && facingRight == true && playerhit == false) { 
				Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage ("farleft", null, SendMessageOptions.DontRequireReceiver);
			}
		}



		if (Hit1.collider.gameObject.tag == "Player2") {
			if (shieldOn2 == false && frontAttack == true && playerhit == false) {
				Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage ("farleft", null, SendMessageOptions.DontRequireReceiver);
			}
			if (frontAttack == true && facingRight2 == false && shieldOn2 == true && playerhit == false) {
				Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage ("farleft", null, SendMessageOptions.DontRequireReceiver);
			}
			if (frontAttack == false && facingRight2 == true && shieldOn2 == true && playerhit == false) {
				Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage ("farleft", null, SendMessageOptions.DontRequireReceiver);
			}
			if (frontAttack == true && shieldOn2 == true && facingRight2 == true && playerhit == false) { 
				Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage ("farleft", null, SendMessageOptions.DontRequireReceiver);
			}
		}

		// The block sound plays whenever the shield is struck, even if playerhit suppresses the
		// knockback.
		if (Hit1.collider.gameObject.tag == "Shield") {
			SFX.SendMessage ("Block", null, SendMessageOptions.DontRequireReceiver);
			// This reads the shield collider's parent, so a Shield-tagged collider is expected to
			// sit under a player object.
			if (Hit1.transform.parent.gameObject.tag == "Player") {
				if (frontAttack == true && playerhit == false) {
					player1.gameObject.SendMessage ("knockleft", null, SendMessageOptions.DontRequireReceiver);
					player1.SendMessage ("shieldBreak", null, SendMessageOptions.DontRequireReceiver);
				}
				if (frontAttack == false && playerhit == false) {
					player1.gameObject.SendMessage ("knockright", null, SendMessageOptions.DontRequireReceiver);
					player1.SendMessage ("shieldBreak", null, SendMessageOptions.DontRequireReceiver);
				}
			}
			if (Hit1.transform.parent.gameObject.tag == "Player2") {
				if (frontAttack == true && playerhit == false) {
					player2.gameObject.SendMessage ("knockleft", null, SendMessageOptions.DontRequireReceiver);
					player2.SendMessage ("shieldBreak", null, SendMessageOptions.DontRequireReceiver);
				}
				if (frontAttack == false && playerhit == false){ 
					player2.gameObject.SendMessage ("knockright", null, SendMessageOptions.DontRequireReceiver);
					player2.SendMessage ("shieldBreak", null, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		// The flag is cleared after 0.1 seconds. This blocks repeat hits from the other rays of
		// the same volley, which were cast in the same frame.
		playerhit = true;
		yield return new WaitForSeconds (0.1f);
		playerhit = false;

	}

}
