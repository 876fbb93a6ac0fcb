/*
 * Drives an enemy that patrols four waypoints and swings at heroes. Update copies each active
 * hero's shield and facing state, derives the boss transform's velocity to choose the attack ray
 * direction, steps toward the current waypoint and picks the next on arrival, and starts Attack
 * when the scanner's player value is positive. Attack plays a swing and runs raycast, which casts
 * three parallel rays and hands each hit to hitDetect; damage messages from other scripts play a
 * hurt animation only while not attacking.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Triton : MonoBehaviour {
	public GameObject player1;
	public GameObject player2;
	public float speed;
	public float damage = 15;
	public float attackWait = 1f;
	public float animWait = 0;
	public bool frontAttack;
	public Animator animator;
	public float range = 1.5f;
	public float playerView;
	public Vector3 right;
	public Vector3 left;
	public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	/// <summary>
	/// Selects which of target1 to target4 the patrol is heading for; only values 1 to 4 move it.
	/// </summary>
	public int nextTarget = 1;
	public Transform boss;
	public BossScanner targetScript;
	bool attacking;
	bool facingRight;
	bool shieldOn;
	bool facingRight2;
	bool shieldOn2;
	/// <summary>
	/// Boss position from the previous frame, used to derive bossVel.
	/// </summary>
	Vector3 lastPos;
	Vector3 bossVel;
	RaycastHit Hit1;
	Vector3 DirectionRay1;
	/// <summary>
	/// Set for 0.1 s after a hit is processed so the other rays of the same swing cannot hit again.
	/// </summary>
	bool playerhit;
	/// <summary>
	/// Cleared when Attack starts and restored 0.5 s after the swing animation ends.
	/// </summary>
	bool canAttack = true;
	float players;
	float firstPlayer;
	GameObject SFX;

	void Start() {
		SFX = GameObject.FindGameObjectWithTag("SFX");
		animator = GetComponent(typeof(Animator)) as Animator;
		players = PlayerPrefs.GetFloat("players");
		firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
		if (players == 2 || firstPlayer == 1)
			player1 = GameObject.FindGameObjectWithTag("Player");
		if (players == 2 || firstPlayer == 2)
			player2 = GameObject.FindGameObjectWithTag("Player2");
	}

	void Update() {
		// In single-player the absent hero is skipped, so its shield and facing flags keep their
		// defaults of false.
		if (players == 2 || firstPlayer == 1) {
			Shield script = player1.GetComponent(typeof(Shield)) as Shield;
			facingRight = script.facingRight;
			shieldOn = script.shieldOn;
		}

		if (players == 2 || firstPlayer == 2) {
			Shield2 script2 = player2.GetComponent(typeof(Shield2)) as Shield2;
			facingRight2 = script2.facingRight;
			shieldOn2 = script2.shieldOn;
		}

		playerView = targetScript.player;

		// On the first frame lastPos is still the zero vector, so that velocity is measured from
		// the origin. Example: the boss moves 0.1 units during a 0.02 s frame, giving 5 units/s.
		Vector3 deltaPos = boss.position - lastPos;
		lastPos = boss.position;
		bossVel = deltaPos/Time.deltaTime;

		if (bossVel.x >= 0) {
			frontAttack = false;
			DirectionRay1 = transform.TransformDirection(Vector3.right);
		}

		// When bossVel.x is exactly zero both branches run and this one wins, so a still boss
		// attacks to the left with frontAttack true.
		if (bossVel.x <= 0) {
			frontAttack = true;
			DirectionRay1 = transform.TransformDirection(Vector3.left);
		}
		   
		// MoveTowards never overshoots its target, which lets the exact position checks below
		// succeed on arrival.
		float step = speed * Time.deltaTime;

		// Walking pauses while an attack or death animation flag is set.
		if (nextTarget == 1) {
			if (!animator.GetBool ("Anim") && !animator.GetBool("Death"))
				transform.position = Vector3.MoveTowards (transform.position, target1.position, step);
		}

		if (nextTarget == 2) {
			if (!animator.GetBool ("Anim") && !animator.GetBool("Death"))
				transform.position = Vector3.MoveTowards (transform.position, target2.position, step);
		}

		if (nextTarget == 3) {
			if (!animator.GetBool ("Anim") && !animator.GetBool("Death"))
				transform.position = Vector3.MoveTowards (transform.position, target3.position, step);
		}

		if (nextTarget == 4) {
			if (!animator.GetBool ("Anim") && !animator.GetBool("Death"))
				transform.position = Vector3.MoveTowards (transform.position, target4.position, step);
		}

		// Route: 1 goes to 2; 2 goes to 3 or 4 at even odds; 3 goes to 4 or 1; 4 goes to 1.
		// Reaching 1 or 2 sets the scale to right, reaching 3 or 4 sets it to left.
		if (transform.position == target1.position) {
			transform.localScale = right;
			nextTarget = 2;
		}
		if (transform.position == target2.position) {
			transform.localScale = right;
			if (Random.value >= .5f) nextTarget = 3;
			else nextTarget = 4;
		}
		if (transform.position == target3.position) {
			transform.localScale = left;
			if (Random.value >= .5f) nextTarget = 4;
			else nextTarget = 1;
		}
		if (transform.position == target4.position) {
			nextTarget = 1;
			transform.localScale = left;
		}
		// canAttack limits the rate: with attackWait 1, a new swing can start at most every 1.5 s.
		if (playerView > 0 && !animator.GetBool("Anim") && canAttack == true) {
			StartCoroutine(Attack());
		}
		// The walk animation plays whenever no attack or death animation is active.
		if (!animator.GetBool("Death") && !animator.GetBool("Anim"))
			animator.Play ("WALK");
	}

	/// <summary>
	/// Locks out new attacks at once, clears Anim after attackWait so walking resumes, and
	/// re-enables attacks 0.5 s later.
	/// </summary>
	IEnumerator Attack() {
		attacking = true;
		canAttack = false;
		if (!animator.GetBool("Death") && !animator.GetBool("Anim")) {
			if (Random.value >= .5f) {
				animator.Play ("ATTACK1");
				animator.SetBool("Anim", true);
			} else {
				animator.Play ("ATTACK2");
				animator.SetBool("Anim", true);
			}

			// Runs alongside this coroutine, so the ray fires animWait seconds into the swing.
			StartCoroutine(raycast());
			SFX.SendMessage("Swing",SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds (attackWait);
			animator.SetBool("Anim", false);
			yield return new WaitForSeconds (.5f);
			canAttack = true;
			attacking = false;
		}
	}

	IEnumerator raycast() {
		yield return new WaitForSeconds(animWait);

		// Three rays, at the centre and offset 0.6 forward and 0.8 back on z, cover the enemy's
		// depth; each hit overwrites the shared Hit1.
		Vector3 rayPositionUp = transform.position + new Vector3(0,0,0.6f);
		Vector3 rayPositionDown = transform.position - new Vector3(0, 0, 0.8f);

		Vector3 rayPosition = transform.position;

		Debug.DrawRay (rayPosition, DirectionRay1 * range, Color.blue);
		Debug.DrawRay (rayPositionUp, DirectionRay1 * range, Color.blue);
		Debug.DrawRay (rayPositionDown, DirectionRay1 * range, Color.blue);

		if (Physics.Raycast(rayPositionUp, DirectionRay1, out Hit1, range)) {
			// StartCoroutine runs hitDetect at once up to its first yield, so it reads Hit1 and
			// sets playerhit before the next Raycast changes them; one swing thus damages at most
			// once.
			StartCoroutine(hitDetect());
		}

		if (Physics.Raycast(rayPositionDown, DirectionRay1, out Hit1, range)) {
			StartCoroutine(hitDetect());
		}

		if (Physics.Raycast(rayPosition, DirectionRay1, out Hit1, range)) {
			StartCoroutine(hitDetect());
		}
	}

	/// <summary>
	/// Decides damage, knockback and block from attack direction, the defender's shield and facing.
	/// </summary>
	IEnumerator hitDetect() {
		// Knock direction follows frontAttack: true gives knockleft, false gives knockright. An
		// unshielded hero is always damaged; a shielded hero blocks when facingRight equals
		// frontAttack, taking knockback, shieldBreak and the Block sound but no damage, and
		// otherwise is damaged.
		if(Hit1.collider.gameObject.tag == "Player") {
			if(shieldOn == false && frontAttack == true && !playerhit) {
				Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage("knockleft", SendMessageOptions.DontRequireReceiver);
			}
			if(shieldOn == false && frontAttack == false && !playerhit) {
				Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage("knockright", SendMessageOptions.DontRequireReceiver);
			}
			if(frontAttack == true && facingRight == false && shieldOn == true && !playerhit) {
				Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage("knockleft", SendMessageOptions.DontRequireReceiver);
			}
			if(frontAttack == false && facingRight == true && shieldOn == true && !playerhit) {
				Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage("knockright", SendMessageOptions.DontRequireReceiver);
			}
			if(frontAttack == true && shieldOn == true && facingRight == true && !playerhit) {
				Hit1.collider.gameObject.SendMessage("knockleft", SendMessageOptions.DontRequireReceiver);
				player1.SendMessage("shieldBreak", SendMessageOptions.DontRequireReceiver);
				SFX.SendMessage("Block", SendMessageOptions.DontRequireReceiver);
			}
			if(frontAttack == false && shieldOn == true && facingRight == false && !playerhit) {
				Hit1.collider.gameObject.SendMessage("knockright", SendMessageOptions.DontRequireReceiver);
				player1.SendMessage("shieldBreak", SendMessageOptions.DontRequireReceiver);
				SFX.SendMessage("Block", SendMessageOptions.DontRequireReceiver);
			} 
		}
		// Same table for the second hero, using shieldOn2, facingRight2 and player2.
		if(Hit1.collider.gameObject.tag == "Player2") {
			if(shieldOn2 == false && frontAttack == true && !playerhit) {
				Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage("knockleft", SendMessageOptions.DontRequireReceiver);
			}
			if(shieldOn2 == false && frontAttack == false && !playerhit) {
				Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage("knockright", SendMessageOptions.DontRequireReceiver);
			}
			if(frontAttack == true && facingRight2 == false && shieldOn2 == true && !playerhit) {
				Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage("knockleft", SendMessageOptions.DontRequireReceiver);
			}
			if(frontAttack == false && facingRight2 == true && shieldOn2 == true && !playerhit) {
				Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage("knockright", SendMessageOptions.DontRequireReceiver);
			}
			if(frontAttack == true && shieldOn2 == true && facingRight2 == true && !playerhit) {
				Hit1.collider.gameObject.SendMessage("knockleft", SendMessageOptions.DontRequireReceiver);
				player2.SendMessage("shieldBreak", SendMessageOptions.DontRequireReceiver);
				SFX.SendMessage("Block", SendMessageOptions.DontRequireReceiver);
			}
			if(frontAttack == false && shieldOn2 == true && facingRight2 == false && !playerhit) {
				Hit1.collider.gameObject.SendMessage("knockright", SendMessageOptions.DontRequireReceiver);
				player2.SendMessage("shieldBreak", SendMessageOptions.DontRequireReceiver);
				SFX.SendMessage("Block", SendMessageOptions.DontRequireReceiver);
			} 
		}
		// A hit on a shield collider never damages. The Block sound plays even during the
		// playerhit lockout, while knockback and shieldBreak go to the hero named by the shield's
		// parent tag.
		if (Hit1.collider.gameObject.tag == "Shield") {
			SFX.SendMessage("Block", SendMessageOptions.DontRequireReceiver);
			if(Hit1.transform.parent.gameObject.tag == "Player") {
				if (frontAttack == true && !playerhit) {
					player1.gameObject.SendMessage ("knockleft", SendMessageOptions.DontRequireReceiver);
					player1.SendMessage ("shieldBreak", SendMessageOptions.DontRequireReceiver);
				} 
				if (frontAttack == false && !playerhit) {
					player1.gameObject.SendMessage ("knockright", SendMessageOptions.DontRequireReceiver);
					player1.SendMessage ("shieldBreak", SendMessageOptions.DontRequireReceiver);
				} 
			}

			if(Hit1.transform.parent.gameObject.tag == "Player2") {
				if (frontAttack == true && !playerhit) {
					player2.gameObject.SendMessage ("knockleft", SendMessageOptions.DontRequireReceiver);
					player2.SendMessage ("shieldBreak", SendMessageOptions.DontRequireReceiver);
				} 
				if (frontAttack == false && !playerhit) {
					player2.gameObject.SendMessage ("knockright", SendMessageOptions.DontRequireReceiver);
					player2.SendMessage ("shieldBreak", SendMessageOptions.DontRequireReceiver);
				} 
			}

		} 
		// Set after all checks, so the lockout covers only later hits within the next 0.1 s.
		playerhit = true;
		yield return new WaitForSeconds (0.1f);
		playerhit = false;
	}

	/// <summary>
	/// The hurt animation is skipped during a swing or after Death, so hits don't interrupt an
	/// attack.
	/// </summary>
	void LightDamage () {
		if (!attacking && !animator.GetBool("Death"))
			animator.Play ("DAMAGE");
	}

	void LightDamage2 () {
		if (!attacking && !animator.GetBool("Death"))
			animator.Play ("DAMAGE");
	}

	void StrongDamage () {
		if (!attacking && !animator.GetBool("Death"))
			animator.Play ("DAMAGE");
	}

	void StrongDamage2 () {
		if (!attacking && !animator.GetBool("Death"))
			animator.Play ("DAMAGE");
	}

	/// <summary>
	/// BulletDetection on the same object sends PistolDamage and PistolDamage2 when a bullet enters
	/// its trigger.
	/// </summary>
	void PistolDamage () {
		if (!attacking && !animator.GetBool("Death"))
			animator.Play ("DAMAGE");
	}

	void PistolDamage2 () {
		if (!attacking && !animator.GetBool("Death"))
			animator.Play ("DAMAGE");
	}
}
