/*
 * Moves the second hero with a CharacterController and picks its ground animation. FixedUpdate
 * switches speed among walk, run and shield, and drains or refills a 0 to 100 sprint pool. Update
 * reads the triggers, reads shieldOn from Shield2, and applies movement with accumulated gravity.
 */
using UnityEngine;
[System.Serializable]
public class movement2 : MonoBehaviour {
		public float speed;
		
		public float gravity;
		
		public float walk;
		
		public float run;
		
		public float sprint;
		
		public float shield;
		
		public bool moving;
		
		public bool running;
		
		private bool shieldOn;
		
		private float level;
		
		private float runskill;
		
		private float runalg;
		
		public GameObject sprintBar;
		
		public Shield2 targetScript;
		
		private Vector3 moveDirection;
		
		private float L2;
		
		private float R2;
		
		private int player;
		
		public Animator animator;
		
		public movement2() {
				speed = 6;
				gravity = 20;
				walk = 6f;
				run = 10f;
				sprint = 6f;
				shield = 0.2f;
				moveDirection = Vector3.zero;
		}
		
		public virtual void Start() {
				animator = (Animator)GetComponent(typeof(Animator));
				player = (int)PlayerPrefs.GetFloat("player2");
				if (player == 1) level = PlayerPrefs.GetFloat("level1");
				if (player == 1) runskill = PlayerPrefs.GetFloat("run1");
				if (player == 2) level = PlayerPrefs.GetFloat("level2");
				if (player == 2) runskill = PlayerPrefs.GetFloat("run2");
				if (player == 3) level = PlayerPrefs.GetFloat("level3");
				if (player == 3) runskill = PlayerPrefs.GetFloat("run3");
				runalg = runskill * 0.1f;
				// Start replaces the constructor's defaults. Level 4 with run skill 5 gives walk
				// 0.4+0.5+2.3 = 3.2 and run 4.7.
				walk = level * 0.1f + runalg + 2.3f;
				run = level * 0.1f + runalg + 3.8f;
		}
		
		public virtual void Update() {
				L2 = Input.GetAxisRaw("L22");
				// The keyboard keys override the trigger axes: Space for shield, LeftShift for
				// sprint.
				if (Input.GetKey(KeyCode.Space)) L2 = 1;
				R2 = Input.GetAxisRaw("R22");
				if (Input.GetKey(KeyCode.LeftShift)) R2 = 1;
				shieldOn = targetScript.shieldOn;
				CharacterController controller = GetComponent<CharacterController>();
				if (!(Input.GetAxis("Horizontal2") == 0f) || !(Input.GetAxis("Vertical2") == 0f)) moving = true; else moving = false;
				// Running is inferred by exact equality, so it holds only while FixedUpdate has
				// set speed to run.
				if (moving == true && speed == run) running = true; else running = false;
				if (controller.isGrounded) {
						// The vertical axis drives y, not z, so the hero moves in the XY plane.
						// Gravity builds up in y only while airborne, because this rebuild resets
						// it on the ground.
						moveDirection = new Vector3(Input.GetAxis("Horizontal2"), Input.GetAxis("Vertical2"), 0f);
						moveDirection = transform.TransformDirection(moveDirection);
						moveDirection *= speed;
						if (!shieldOn && !moving && !animator.GetBool("Attacking") && !animator.GetBool("Flinch")) animator.Play("IDLE");
						if (moving && speed == walk && !animator.GetBool("Flinch") && !animator.GetBool("Attacking")) animator.Play("WALK");
						if (moving && !animator.GetBool("Attacking") && speed == run && !animator.GetBool("Flinch") && moving && !animator.GetBool("Attacking")) animator.Play("RUN");
						// The block animations are played after walk and run, so they are the last
						// call in a frame while shielding.
						if (moving && shieldOn && !animator.GetBool("Attacking")) animator.Play("BLOCKSTEP");
						if (!moving && shieldOn && !animator.GetBool("Attacking")) animator.Play("BLOCKSTILL");
				}
				if (!animator.GetBool("Dead")) {
						moveDirection.y -= gravity * Time.deltaTime;
						controller.Move(moveDirection * Time.deltaTime);
				}
		}
		
		public virtual void FixedUpdate() {
				if (!(L2 <= 0f) && shieldOn == true) speed = shield;
				// Sprinting needs R2 without L2, sprint left, a live hero and movement. It drains
				// 1 per fixed step, so at the default 50 steps per second a full 100 lasts 2
				// seconds.
				if (!(R2 <= 0f) && !(L2 > 0f) && !(sprint <= 0f) && !animator.GetBool("Dead") && moving) {
						speed = run;
						sprint -= 1f;
				}
				// With L2 held but no shield raised, no branch here sets speed, so it keeps its
				// previous value.
				if (!(L2 > 0f) && !(R2 > 0f)) speed = walk;
				// Refills 1 per step whenever not at run speed, up to 100.
				if (!(speed >= run) && !(sprint >= 100f)) sprint += 1f;
				if (!(sprint >= 1f)) speed = walk;
				// The bar shows only while sprint lies strictly between 1 and 100 and the hero is
				// alive.
				if (!(sprint >= 100f) && !animator.GetBool("Dead") && !(sprint <= 1f)) sprintBar.SetActive(true); else sprintBar.SetActive(false);
		}
}
