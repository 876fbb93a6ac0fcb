/*
 * Moves a CharacterController from the Horizontal and Vertical axes and plays the matching
 * locomotion or block animation. Start derives walk and run speeds from the first player's saved
 * level and run skill. FixedUpdate picks the current speed from the L2 and R2 triggers and the
 * Shield state, draining or refilling the sprint stamina that limits running, and Update applies
 * that speed and gravity.
 */
using UnityEngine;

[System.Serializable]
public class movement : MonoBehaviour {

	public float speed = 6.0f;
	public float gravity = 20.0f;
	public float walk = 6.0f;
	public float run = 10.0f;
	public float sprint = 6f;
	public float shield = 0.2f;
	public bool moving;
	public bool running;
	private bool shieldOn;
	private float level;
	private float runskill;
	private float runalg;
	public GameObject sprintBar;

	public Shield targetScript;

	private Vector3 moveDirection = Vector3.zero;
	private float L2;
	private float R2;
	private int player;

	public Animator animator;

	public void  Start (){

		animator = GetComponent(typeof(Animator)) as Animator;
		player = (int)PlayerPrefs.GetFloat ("player1");

		if (player == 1) {
			level = PlayerPrefs.GetFloat ("level1");
			runskill = PlayerPrefs.GetFloat ("run1");
		}

		if (player == 2) {
			level = PlayerPrefs.GetFloat ("level2");
			runskill = PlayerPrefs.GetFloat ("run2");
		}

		if (player == 3) {
			level = PlayerPrefs.GetFloat ("level3");
			runskill = PlayerPrefs.GetFloat ("run3");
		}

		runalg = runskill * 0.1f;
		// Example: level 5 and run skill 3 give walk 0.5+0.3+2.3 = 3.1 and run 4.6. With no
		// matching slot both inputs are 0, giving 2.3 and 3.8.
		walk = (level * 0.1f)+runalg + 2.3f;
		run = (level * 0.1f)+runalg+3.8f;
	}

	public void  Update (){
		
		L2 = Input.GetAxisRaw ("L2");
		R2 = Input.GetAxisRaw ("R2");
		shieldOn = targetScript.shieldOn;

		CharacterController controller = GetComponent<CharacterController> ();
		
		if (Input.GetAxis ("Horizontal") !=0 || Input.GetAxis ("Vertical") !=0)
			moving = true;
		
		else
			moving = false;

		// Exact float comparison works because FixedUpdate assigns speed directly from run, walk
		// or shield.
		if (moving == true && speed == run)
			running = true;

		else
			running = false;
		
		// Input steers only on the ground; in the air the last velocity is kept while gravity
		// builds up in y. Later Play calls win, so the block poses override walk and run.
		if (controller.isGrounded) {

			moveDirection = new Vector3 (Input.GetAxis ("Horizontal"), Input.GetAxis ("Vertical"), 0);
			moveDirection = transform.TransformDirection (moveDirection);
			moveDirection *= speed;

			if (!shieldOn && !moving && !animator.GetBool ("Attacking") && !animator.GetBool ("Flinch"))
				animator.Play ("IDLE");
			
			if (moving && speed == walk && !animator.GetBool ("Flinch") && !animator.GetBool ("Attacking"))
				animator.Play ("WALK");
			
			if (moving && !animator.GetBool ("Attacking") && speed == run && !animator.GetBool ("Flinch") && moving && !animator.GetBool ("Attacking"))
				animator.Play ("RUN");

			if (moving && shieldOn && !animator.GetBool ("Attacking"))
				animator.Play ("BLOCKSTEP");

			if (!moving && shieldOn && !animator.GetBool ("Attacking"))
				animator.Play ("BLOCKSTILL");
		}
		
		if (!animator.GetBool ("Dead")) {
			moveDirection.y -= gravity * Time.deltaTime;
			controller.Move (moveDirection * Time.deltaTime);
		}
	}

	public void  FixedUpdate (){
		
		if (L2 > 0 && shieldOn == true) {
			speed = shield;
		}
		
		// Running drains one sprint point per physics step. With L2 held but no shield, none of
		// these three branches runs and speed keeps its last value.
		if (R2 > 0 && L2 <= 0 && sprint > 0 && !animator.GetBool ("Dead") && moving) {
			speed = run;
			sprint--;
		}
		
		if (L2 <= 0 && R2 <= 0)
			speed = walk;
		
		// Sprint refills by one per step while not running, up to 100; below 1 the player is
		// forced back to walking.
		if (!(speed >= run) && !(sprint >= 100))
			sprint+=1;

		if (sprint < 1) {
			speed = walk;
		}


		// The bar shows only while sprint is above 1 and below 100 and the player is alive.
		if (!(sprint >= 100) && !animator.GetBool ("Dead") && !(sprint <= 1))
			sprintBar.SetActive (true);
		else
			sprintBar.SetActive (false);
	}
}
