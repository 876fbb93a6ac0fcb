/*
 * Handles a player's melee and pistol attacks from the Slash2, Stab2 and Shoot2 buttons. Each
 * melee press raycasts left or right from the player, using the facing read from Flip2, and sends
 * damage messages to any Enemy or Barrel it hits. Start rebuilds the damage values from saved
 * skill prefs and the level on Experience2. A shared Attacking animator flag and canAttack gate
 * input so one attack runs at a time, and the wait coroutines clear that flag afterwards.
 * FixedUpdate refills the pistol gauge, and the powerup coroutines temporarily change the reload
 * rate or the damage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Attack2 : MonoBehaviour {
	
	public Flip2 targetScript;
	public movement2 targetScript2;
	public Shield2 targetScript3;
	public Experience2 targetScript4;
	public bool canAttack = true;
	public float fastWait = 1;
	public float longWait = 2;
	public float range = 1.5f;
	public int LightHit = 20;
	public int StrongHit = 30;
	public int PistolHit = 40;
	public float strengthPowerup = 30;
	public float powerupTimer = 6;
	public float shootPowerup = 0.9f;
	public float shootDefault = 0.3f;
	/// <summary>
	/// Pistol gauge: a shot is allowed only once it reaches 100, and PistolShot resets it to 0.
	/// </summary>
	public float shootbar = 100;
	/// <summary>
	/// Added to shootbar every physics step; at 0.3 a refill from 0 takes 334 steps.
	/// </summary>
	public float shootreload = .3f;
	public float shootForce;
	public Transform bulletPrefab;
	public Transform myMuzzle;
	
	private Animator animator;
	private GameObject SFX;
	private Vector3 DirectionRay1;
	/// <summary>
	/// Keeps the reload sound to one play per refill: cleared while charging, set by PistolSound.
	/// </summary>
	private bool madeNoise = true;
	/// <summary>
	/// Number of attackPowerup coroutines currently running.
	/// </summary>
	private int powerups;
	/// <summary>
	/// Maximum seconds between enemy hits for QuickAttack to keep counting a combo; lastPress holds
	/// the time of the previous hit and combo the hits counted so far.
	/// </summary>
	public float keyPressTimer = 1;
	public float lastPress;
	public int combo;

	
	public IEnumerator Start (){

		PlayerPrefs.SetFloat ("musicPlaying", 0);
		animator = GetComponent(typeof(Animator)) as Animator;
		SFX = GameObject.FindGameObjectWithTag ("SFX");
		// Skills and level are read only after this delay, so for the first 0.1 s the previous
		// damage values stay in effect.
		yield return new WaitForSeconds(.1f);
		
		int attackSkill = 0;
		int shootSkill = 0;
		int level = 0;
		int attackalg = 0;
		int player;

		// Selects which saved character slot supplies the skills; for any value other than 1 to 3
		// both skills stay 0.
		player = (int)PlayerPrefs.GetFloat ("player2");
		
		if (player == 1) {
			attackSkill = (int)PlayerPrefs.GetFloat ("attack1");
			shootSkill = (int)PlayerPrefs.GetFloat ("shoot1");
		}

		if (player == 2) {
			attackSkill = (int)PlayerPrefs.GetFloat ("attack2");
			shootSkill = (int)PlayerPrefs.GetFloat ("shoot2");
		}
		level = (int)targetScript4.level;

		if (player == 3) {
			attackSkill = (int)PlayerPrefs.GetFloat ("attack3");
			shootSkill = (int)PlayerPrefs.GetFloat ("shoot3");
		}
		
		// Strong-attack bonus tiers: level 7 and up gives 4, 5–6 gives 3, 3–4 gives 2, 1–2 gives
		// 1, and 0 or below gives none.
		if (level >= 7)
			attackalg = 4;
		
		if (level >= 5 && level < 7)
			attackalg = 3;
		
		if (level >= 3 && level < 5)
			attackalg = 2;

		if (level == 1 || level == 2)
			attackalg = 1;

		// Example: level 6, attack skill 2 and shoot skill 3 give LightHit 8, StrongHit 6+3+2 = 11
		// and PistolHit 9, replacing the inspector defaults.
		LightHit = level + attackSkill ;
		StrongHit = level + attackalg + attackSkill;
		PistolHit = level + shootSkill;
	}

	public void Update () {
		
		bool running = targetScript2.running;
		
		// canAttack is recomputed every frame: false while shielding, and true again once the
		// shield is down and Attacking is cleared.
		if (targetScript3.shieldOn == true)

			canAttack = false;

		if (!targetScript3.shieldOn && !animator.GetBool ("Attacking")) {
			
			canAttack = true;
		}
		
		if (!(targetScript.facingRight)) { 
			DirectionRay1 = transform.TransformDirection(Vector3.left); 
		} 
		
		if (targetScript.facingRight == true) { 
			DirectionRay1 = transform.TransformDirection(Vector3.right); 
		}

		// Each attack branch sets Attacking, which the later branches check, so at most one attack
		// starts per frame.
		if (Input.GetButtonDown ("Slash2") == true && canAttack && !animator.GetBool("Attacking") && !running) {
			QuickAttack();
		}

		// Standing stab: plays one of two animations at random and sends StrongHit to an enemy
		// within range, while a barrel still gets LightHit. It then locks input for longWait.
		if (Input.GetButtonDown ("Stab2") == true && canAttack == true && !animator.GetBool("Attacking") && !running) {
			animator.SetBool ("Attacking", true);
			
			if (Random.value < 0.5f)
				animator.Play ("STAB");
			else
				animator.Play ("COMBO2");
			
			RaycastHit hit;
			Debug.DrawRay (transform.position, DirectionRay1 * range, Color.blue);
			
			if ((Physics.Raycast (transform.position, DirectionRay1, out hit, range))) {
				if (hit.collider.gameObject.tag == "Enemy") {
					
					hit.collider.gameObject.SendMessage ("HitDamage22", StrongHit, SendMessageOptions.DontRequireReceiver);
					hit.collider.gameObject.SendMessage ("Flash", null, SendMessageOptions.DontRequireReceiver);
					hit.collider.gameObject.SendMessage ("StrongDamage2", StrongHit, SendMessageOptions.DontRequireReceiver);
					SFX.SendMessage ("Hit", null, SendMessageOptions.DontRequireReceiver);
					StartCoroutine(hitLag2());
				}
				
				if (hit.collider.gameObject.tag == "Barrel")
					hit.collider.gameObject.SendMessage ("BarrelBreak", LightHit, SendMessageOptions.DontRequireReceiver);
			}
			else {
				SFX.SendMessage ("Swing", null, SendMessageOptions.DontRequireReceiver);
			}
			
			StartCoroutine(strongWait());
		}


		// && binds tighter than ||, so this branch means either button pressed while running. The
		// dash attack reaches 0.5 further than the standing ones and deals LightHit.
		if (Input.GetButtonDown ("Slash2") == true && canAttack == true && !animator.GetBool("Attacking") && running == true || Input.GetButtonDown ("Stab2") == true && canAttack == true && !animator.GetBool("Attacking") && running == true) {
			animator.SetBool ("Attacking", true);
			
			animator.Play("JUMPSLASH");
			
			RaycastHit hit;
			Debug.DrawRay (transform.position, DirectionRay1 * range, Color.blue);

			if ((Physics.Raycast (transform.position, DirectionRay1, out hit, 0.5f + range))) {
				if (hit.collider.gameObject.tag == "Enemy") {
					
					hit.collider.gameObject.SendMessage ("HitDamage12", LightHit, SendMessageOptions.DontRequireReceiver);
					hit.collider.gameObject.SendMessage ("Flash", null, SendMessageOptions.DontRequireReceiver);
					hit.collider.gameObject.SendMessage ("StrongDamage2", LightHit, SendMessageOptions.DontRequireReceiver);
					SFX.SendMessage ("Hit", null, SendMessageOptions.DontRequireReceiver);
					StartCoroutine(hitLag());
				}
				
				if (hit.collider.gameObject.tag == "Barrel")
					hit.collider.gameObject.SendMessage ("BarrelBreak", LightHit, SendMessageOptions.DontRequireReceiver);

			}
			else {
				SFX.SendMessage ("Swing", null, SendMessageOptions.DontRequireReceiver);
			}

			StartCoroutine(quickWait());
		}

		if (Input.GetButtonDown ("Shoot2") == true && canAttack == true && !animator.GetBool("Attacking")) {

			// A press while the gauge is below 100 does nothing.
			if (!(shootbar < 100)) {
				animator.SetBool ("Attacking", true); 
				
				animator.Play ("SHOOT");
				StartCoroutine (PistolShot ());
			}
		}
		
	}
	
	
	public void FixedUpdate (){
		
		// The last charging step can overshoot 100, for example 99.9 + 0.3 = 100.2; the reload
		// sound then plays once.
		if (!(shootbar >= 100)) {
			madeNoise = false;
			shootbar += shootreload;
		}
		
		if (!(shootbar < 100) && !madeNoise) {
			
			
			PistolSound ();
			
		}
	}

	public void PistolSound (){
		madeNoise = true;
		SFX.SendMessage ("Reload", null, SendMessageOptions.DontRequireReceiver);
	}

	public IEnumerator PistolShot (){
		// The bullet appears 0.35 s after the press, one unit above the muzzle.
		yield return new WaitForSeconds(.35f);

		SFX.SendMessage ("Shoot", null, SendMessageOptions.DontRequireReceiver);
		
		Transform bullet = Instantiate (bulletPrefab, myMuzzle.transform.position+ Vector3.up, Quaternion.identity );
		// Stops the new bullet from colliding with the shooter.
		Physics.IgnoreCollision(bullet.GetComponent<Collider>(), GetComponent<Collider>());
		
		if (!(targetScript.facingRight)) { 
			// Force points along transform.right, negated when facing left, and is scaled by the
			// fixed timestep.
			bullet.GetComponent<Rigidbody>().AddForce(transform.right * -1*shootForce*Time.fixedDeltaTime);
			shootbar=0;
		} 
		
		if (targetScript.facingRight == true) { 
			bullet.GetComponent<Rigidbody>().AddForce(transform.right * shootForce*Time.fixedDeltaTime);
			shootbar=0;
		} 

		// Keeps attacks locked for another 0.35 s before Attacking is cleared.
		canAttack = false;
		yield return new WaitForSeconds(.35f);
		canAttack = true;
		animator.SetBool ("Attacking", false); 


	}
	
	public void QuickAttack (){

		// The animation is chosen from the count before this hit is added, so COMBO plays on the
		// swing that can become the third hit.
		if (combo == 2)
			animator.Play ("COMBO");
		else
			animator.Play ("SLASH");
					
		animator.SetBool ("Attacking", true);

		RaycastHit hit;
		Debug.DrawRay(transform.position, DirectionRay1 * range, Color.blue); 

		if ((Physics.Raycast(transform.position, DirectionRay1, out hit, range))) { 
			if (hit.collider.gameObject.tag == "Enemy"){

				// Only enemy hits count, and misses leave combo and lastPress unchanged. With
				// keyPressTimer 1, hits at 0.0, 0.5 and 0.9 s give combo 1, 2, 3. A gap of 1 s or
				// more, including exactly 1 s, restarts the count at 1.
				if (Time.time - lastPress <= keyPressTimer || combo == 0)
					combo += 1;
				
				if (Time.time - lastPress >= keyPressTimer)
					combo = 1;
				lastPress = Time.time;


				// The third hit sends the strong and HitDamage22 messages instead of the light
				// ones and resets the count.
				if (combo == 3) {
					combo = 0;
					hit.collider.gameObject.SendMessage ("StrongDamage2", LightHit, SendMessageOptions.DontRequireReceiver);
					hit.collider.gameObject.SendMessage ("HitDamage22", LightHit, SendMessageOptions.DontRequireReceiver);
				} 
				else {
					hit.collider.gameObject.SendMessage ("LightDamage2", LightHit, SendMessageOptions.DontRequireReceiver);
					hit.collider.gameObject.SendMessage ("HitDamage12", LightHit, SendMessageOptions.DontRequireReceiver);
				}

				hit.collider.gameObject.SendMessage ("Flash", null, SendMessageOptions.DontRequireReceiver);
				SFX.SendMessage ("Hit", null, SendMessageOptions.DontRequireReceiver);
				StartCoroutine(hitLag());

			}

			if (hit.collider.gameObject.tag == "Barrel")
				hit.collider.gameObject.SendMessage ("BarrelBreak", LightHit, SendMessageOptions.DontRequireReceiver);
			
		} else { 
			SFX.SendMessage ("Swing", null, SendMessageOptions.DontRequireReceiver);
		} 
		
		StartCoroutine(quickWait());
	}
	
	/// <summary>
	/// Locks attacks for fastWait seconds, then clears Attacking so Update re-enables input.
	/// </summary>
	public IEnumerator quickWait (){
		
		canAttack = false;
		
		yield return new WaitForSeconds(fastWait);
		
		canAttack = true;
		animator.SetBool ("Attacking", false);
	}
	
	
	
	/// <summary>
	/// Same lock as quickWait, using longWait after a stab.
	/// </summary>
	public IEnumerator strongWait (){
		
		canAttack = false;
		
		yield return new WaitForSeconds(longWait);
		canAttack = true;
		
		animator.SetBool ("Attacking", false);
	}
	

	/// <summary>
	/// After 0.25 s the game is almost frozen. WaitForSeconds runs on scaled time, so the 0.0001 s
	/// wait lasts about 0.04 s of real time, at least one frame, before normal speed returns.
	/// </summary>
	public IEnumerator hitLag (){
		
		yield return new WaitForSeconds(.25f);
		Time.timeScale = .0025f;
		yield return new WaitForSeconds(.0001f);
		Time.timeScale = 1f;
	}
	
	/// <summary>
	/// Same freeze as hitLag, starting 0.18 s after the stab.
	/// </summary>
	public IEnumerator hitLag2 (){
		
		yield return new WaitForSeconds(.18f);
		Time.timeScale = .0025f;
		yield return new WaitForSeconds(.0001f);
		Time.timeScale = 1f;
	}
	
	/// <summary>
	/// With the defaults, the refill per step rises from 0.3 to 0.9 for powerupTimer seconds,
	/// cutting a refill from 0 from 334 to 112 steps.
	/// </summary>
	public IEnumerator pistolPowerup() {
		
		shootreload = shootPowerup;
		yield return new WaitForSeconds(powerupTimer);
		shootreload = shootDefault;
	}

	public IEnumerator attackPowerup() {

		// Only the first of overlapping power-ups multiplies, and only the last timer re-runs
		// Start, which rebuilds the values from saved stats.
		if (powerups++ == 0) {
			// strengthPowerup is a multiplier: LightHit 8 becomes 240 with the default 30,
			// truncated to int.
			LightHit = (int) (LightHit * strengthPowerup);
			StrongHit = (int) (StrongHit * strengthPowerup);
		}
		yield return new WaitForSeconds(powerupTimer);

		// Start waits 0.1 s before rewriting the damage, so the boost lasts slightly longer than
		// powerupTimer; it also resets the musicPlaying pref again.
		if (--powerups == 0)
			StartCoroutine (Start());

	}

}
