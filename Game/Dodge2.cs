/*
 * Moves the hero sideways in short bursts: a roll button press while the "Horizontal2" axis leans
 * left or right starts a coroutine that plays a roll animation and steps the CharacterController
 * six times. Each roll also starts cooldown(), which blocks new rolls for 0.7 seconds. During the
 * roll the animator's "Attacking" flag is set, which keeps further rolls from starting.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class Dodge2 : MonoBehaviour {
		public float knockDistance;
		
		public float distance;
		
		public float timer;
		
		/// <summary>
		/// Unit side directions, fixed once in Start from the object's rotation at that moment.
		/// </summary>
		public Vector3 left;
		
		public Vector3 right;
		
		public bool canRoll;
		
		public CharacterController controller;
		
		public Animator animator;
		
		public virtual void Start() {
				animator = (Animator)GetComponent(typeof(Animator));
				left = transform.TransformDirection(Vector3.left);
				right = transform.TransformDirection(Vector3.right);
				controller = (CharacterController)GetComponent(typeof(CharacterController));
		}
		
		public virtual void Update() {
				// The axis must be below -0.01 for a left roll or above 0.01 for a right one, so
				// at most one branch fires. cooldown clears canRoll before the first yield, so
				// this same frame's second check already fails.
				if (Input.GetButton("Roll2") == true && !(Input.GetAxis("Horizontal2") >= -0.01f) && !animator.GetBool("Attacking") && canRoll == true)
						StartCoroutine(leftDodge());
				if (Input.GetButton("Roll2") == true && !(Input.GetAxis("Horizontal2") <= 0.01f) && !animator.GetBool("Attacking") && canRoll == true)
						StartCoroutine(rightDodge());
		}
		
		/// <summary>
		/// Total shift is six times distance over 0.4 plus six times timer seconds; with distance
		/// 0.5 the hero ends 3 units left. "Attacking" stays true until the final 0.2 second wait
		/// ends.
		/// </summary>
		public virtual IEnumerator leftDodge() {
				StartCoroutine(cooldown());
				animator.SetBool("Attacking", true);
				animator.Play("ROLLF");
				yield return new WaitForSeconds(0.2f);
				controller.Move(left * distance);
				yield return new WaitForSeconds(timer);
				controller.Move(left * distance);
				yield return new WaitForSeconds(timer);
				controller.Move(left * distance);
				yield return new WaitForSeconds(timer);
				controller.Move(left * distance);
				yield return new WaitForSeconds(timer);
				controller.Move(left * distance);
				yield return new WaitForSeconds(timer);
				controller.Move(left * distance);
				yield return new WaitForSeconds(timer);
				yield return new WaitForSeconds(0.2f);
				animator.SetBool("Attacking", false);
		}
		
		public virtual IEnumerator rightDodge() {
				StartCoroutine(cooldown());
				animator.SetBool("Attacking", true);
				animator.Play("ROLLF");
				yield return new WaitForSeconds(0.2f);
				controller.Move(right * distance);
				yield return new WaitForSeconds(timer);
				controller.Move(right * distance);
				yield return new WaitForSeconds(timer);
				controller.Move(right * distance);
				yield return new WaitForSeconds(timer);
				controller.Move(right * distance);
				yield return new WaitForSeconds(timer);
				controller.Move(right * distance);
				yield return new WaitForSeconds(timer);
				controller.Move(right * distance);
				yield return new WaitForSeconds(timer);
				yield return new WaitForSeconds(0.2f);
				animator.SetBool("Attacking", false);
		}
		
		public virtual IEnumerator cooldown() {
				canRoll = false;
				yield return new WaitForSeconds(0.7f);
				canRoll = true;
		}
		
		/// <summary>
		/// One instant push of knockDistance, with no animation or cooldown.
		/// </summary>
		public virtual void knockleft() {
				controller.Move(left * knockDistance);
		}
		
		public virtual void knockright() {
				controller.Move(right * knockDistance);
		}
		
		/// <summary>
		/// Six steps of distance, one every timer seconds; farleft below takes twelve.
		/// </summary>
		public virtual IEnumerator shortleft() {
				for (int step = 0; step < 6; step++) {
						controller.Move(left * distance);
						yield return new WaitForSeconds(timer);
				}
		}
		
		public virtual IEnumerator farleft() {
				for (int step = 0; step < 12; step++) {
						controller.Move(left * distance);
						yield return new WaitForSeconds(timer);
				}
		}
		
		public Dodge2() {
				canRoll = true;
		}
}
