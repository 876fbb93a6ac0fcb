/*
 * Drives a melee enemy that faces, walks toward and swings at the object tagged "Player". Update
 * picks a facing from the two x positions and chooses idle, walk or a queued attack from the
 * distance to the target. AttackTimer, Attack and raycast then run as chained coroutines. The
 * Animator's "Anim" bool marks a swing in progress, and "Death" stops movement and new attacks.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]

public class BossAI : MonoBehaviour
{
	public AudioClip Swing;
	public AudioClip Block;
	public Transform target;
	public float speed;
	public float damage = 15;
	public float MaxDist = 15;
	public float MinDist = 1.5f;
	public float attackWait = 1;
	public float animWait;
	public bool frontAttack;
	public Animator animator;
	public float quickRange = 1.5f;
	public bool facingRight;
	public bool shieldOn;
	public Vector3 right;
	public Vector3 left;
	private Vector3 lastPos;
	private Vector3 DirectionRay1;
	public Shield targetScript2;
	
	public virtual void Start ()
	{
		animator = GetComponent(typeof(Animator)) as Animator;
		target = GameObject.FindWithTag ("Player").transform;
	}
	
	public virtual void Update ()
	{
		// frontAttack is true when the boss is right of the target, so it faces and swings left;
		// at equal x neither branch runs and the previous value stays.
		if(this.transform.position.x > this.target.transform.position.x){
			this.frontAttack = true;
		}
		if(this.transform.position.x < this.target.transform.position.x){
			this.frontAttack = false;
		}
		// Distance for this frame, so speed is in units per second; for example, speed 2 at 0.02 s
		// per frame moves 0.04.
		var step = (this.speed * Time.deltaTime);
		// Within MinDist with no swing playing, the boss stands idle and starts an attack after
		// attackWait.
		if(((Vector3.Distance(this.transform.position, this.target.position) <= this.MinDist) && !this.animator.GetBool("Anim")) && !this.animator.GetBool("Death")){
			this.animator.Play("IDLE");
			if(!this.animator.GetBool("Anim")){
				this.StartCoroutine(this.AttackTimer());
			}
		}
		// Between MinDist and MaxDist the boss walks toward the target; MoveTowards stops at the
		// target rather than overshooting.
		if(((Vector3.Distance(this.transform.position, this.target.position) <= this.MaxDist) && !(Vector3.Distance(this.transform.position, this.target.position) < this.MinDist)) && (!this.animator.GetBool("Anim") && !this.animator.GetBool("Death"))){
			this.transform.position = Vector3.MoveTowards(this.transform.position, this.target.position, step);
			this.animator.Play("WALK");
		}
		if(((Vector3.Distance(this.transform.position, this.target.position) >= this.MaxDist) && !this.animator.GetBool("Death"))){
			this.animator.Play("IDLE");
		}
		if((!this.frontAttack && !this.animator.GetBool("Death"))){
			// The inspector vectors right and left flip the sprite through its scale, and
			// DirectionRay1 becomes the world-space direction the hit ray is cast along.
			this.transform.localScale = this.right;
			this.DirectionRay1 = this.transform.TransformDirection(Vector3.right);
		}
		if(((this.frontAttack == true) && !this.animator.GetBool("Death"))){
			this.transform.localScale = this.left;
			this.DirectionRay1 = this.transform.TransformDirection(Vector3.left);
		}
	}
	
	public virtual IEnumerator AttackTimer ()
	{
		yield return new WaitForSeconds(this.attackWait);
		// State is checked again after the delay because the boss may have died or begun a swing
		// while waiting.
		if((!this.animator.GetBool("Death") && !this.animator.GetBool("Anim"))){
			this.StartCoroutine(this.Attack());
		}
	}
	
	public virtual IEnumerator Attack ()
	{
		if((!this.animator.GetBool("Death") && !this.animator.GetBool("Anim"))){
			// Picks one of the two attack animations with even odds.
			if((UnityEngine.Random.value < 0.5f)){
				this.animator.Play("ATTACK1");
				this.animator.SetBool("Anim", true);
			}
			else {
				this.animator.Play("ATTACK2");
				this.animator.SetBool("Anim", true);
			}
			// The hit test runs on its own coroutine so it can wait animWait while this one waits
			// attackWait; clearing "Anim" afterwards lets the next attack start.
			this.StartCoroutine(this.raycast());
			GetComponent<AudioSource>().PlayOneShot(Swing);
			yield return new UnityEngine.WaitForSeconds(this.attackWait);
			this.animator.SetBool("Anim", false);
		}

	}
	
	public virtual IEnumerator raycast ()
	{
		yield return new WaitForSeconds(this.animWait);
		RaycastHit Hit1;
		Debug.DrawRay(this.transform.position, (this.DirectionRay1 * this.quickRange), Color.blue);
		// Only the first collider within quickRange along the facing direction counts, so a shield
		// in front of the player takes the hit instead.
		if(Physics.Raycast(this.transform.position, this.DirectionRay1, out Hit1, this.quickRange)){
			if((Hit1.collider.gameObject.tag == "Player")){
				Hit1.collider.gameObject.SendMessage("ApplyDamage", this.damage, SendMessageOptions.DontRequireReceiver);
				// Knockback follows facing: a boss facing left pushes the player left.
				if((this.frontAttack == true)){
					Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
				}
				if(!this.frontAttack){
					Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
				}
			}
			// A blocked hit deals no damage but still knocks back the target found in Start, not
			// the shield.
			if((Hit1.collider.gameObject.tag == "Shield")){
				GetComponent<AudioSource>().PlayOneShot(Block);
				if((this.frontAttack == true)){
					this.target.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
				}
				if(!this.frontAttack){
					this.target.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
