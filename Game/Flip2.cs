/*
 * Picks the hero's animator controller from the "player2" slot and mirrors the hero left or right
 * by the sign of its x scale. The facingRight flag it keeps is read by Shield2.
 */
using UnityEngine;
[System.Serializable]
public class Flip2 : MonoBehaviour {
		public bool facingRight;
		
		public bool paused;
		
		public RuntimeAnimatorController Hero1;
		
		public RuntimeAnimatorController Hero2;
		
		public RuntimeAnimatorController Hero3;
		
		private Animator animator;
		
		private float player2;
		
		public virtual void Start() {
				player2 = PlayerPrefs.GetFloat("player2");
				animator = (Animator)GetComponent(typeof(Animator));
				if (player2 == 1) animator.runtimeAnimatorController = Hero1;
				if (player2 == 2) animator.runtimeAnimatorController = Hero2;
				if (player2 == 3) animator.runtimeAnimatorController = Hero3;
				facingRight = true;
		}
		
		public virtual void Update() {
				// Only strong tilts past ±0.9 turn the hero, and not while dead or paused. Scale
				// magnitude is fixed at 0.8.
				if (!(Input.GetAxis("Horizontal2") >= -0.9f) && !animator.GetBool("Dead") && !paused) {
						transform.localScale = new Vector3(-0.8f, 0.8f, 0.8f);
						facingRight = false;
				} else if (!(Input.GetAxis("Horizontal2") <= 0.9f) && !animator.GetBool("Dead") && !paused) {
						transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
						facingRight = true;
				}
		}
		
		public virtual void pause() {
				paused = true;
		}
		
		public virtual void resume() {
				paused = false;
		}
}
