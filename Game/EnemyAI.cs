/*
 * Drives one melee enemy that may also fire once. Start parents it under "ENTIRE SHIP" and finds
 * the heroes tagged by the PlayerPrefs setup. It then picks a first target and rolls once whether
 * shooting is allowed. Each Update counts nearby enemies, reads hero shield and health, retargets
 * the nearer living hero and scales speed and damage while both live. It then walks toward the
 * target while near the camera, swings within `MinDist` and flips facing. The animator bool "Anim"
 * works as a lock shared by `Attack`, `Ranged` and `RangedAfter`, so a swing and a shot never
 * overlap.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyAI : MonoBehaviour
{
    public Transform target;

    /// <summary>
    /// Applied while both heroes live and divided back out when either dies. With speed 2 and 1.5
    /// here, speed goes to 3 and back to 2.
    /// </summary>
    public float twoplayerMulti;

    public float speed;
	public float damage = 15;
	/// <summary>
	/// Chance from 0 to 1 against `Random.value` in Start: 0.3 gives about a 30% chance that this
	/// enemy may shoot.
	/// </summary>
	public float rangedPercentage;
    /// <summary>
    /// The enemy only walks while within this distance of the camera. Update raises it to 100 once
    /// the camera passes the enemy on x.
    /// </summary>
    public float MaxDist = 15;
    public float MinDist = 1.5f;
    public float attackWait = 1;
	public float animWait;

    bool attacking;

    private float Sight;

    GameObject SFX;
    GameObject camera1;
	Animator animator;
	bool canAttack = true;
	bool canShoot;

    public bool frontAttack;

    bool facingRight;
    bool shieldOn;
	bool facingRight2;
	bool shieldOn2;
	Shield targetScript2;
	Shield2 targetScript3;

	public float range = 1.5f;
    public float shootForce;
	public Transform bulletPrefab;
    public Transform myMuzzle;

	public Vector3 right;
	public Vector3 left;

    Vector3 DirectionRay1;

    bool playerhit;
	
    RaycastHit Hit1;

	GameObject Hero;
	GameObject Hero2;

	float players;
	float firstPlayer;

	bool player1alive;
	bool player2alive;

	bool twoAlive;
	/// <summary>
	/// True while speed and damage are unscaled, so the multiplier is applied or removed only once
	/// per change.
	/// </summary>
	bool low = true;
	/// <summary>
	/// Holds both heroes for the nearest-target search and is only filled when player 2 is in play.
	/// </summary>
	ArrayList arr = new ArrayList();
	float minDistance;
	Transform closest;
	GameObject parent;
	
	
	public virtual void  Start (){

		// Requires an object with this exact name in the scene. As its child, the enemy moves with
		// it.
		parent = GameObject.Find ("ENTIRE SHIP");
		gameObject.transform.parent = parent.transform;

        SFX = GameObject.FindGameObjectWithTag("SFX");

		players = PlayerPrefs.GetFloat ("players");
		firstPlayer = PlayerPrefs.GetFloat ("firstPlayer");

        camera1 = GameObject.FindGameObjectWithTag("MainCamera");
		animator = GetComponent(typeof(Animator)) as Animator;

		if (players == 2 || firstPlayer == 1) {
			Hero = GameObject.FindGameObjectWithTag ("Player");
			player1alive = true;
		}
		if (players == 2 || firstPlayer == 2) {
			Hero2 = GameObject.FindGameObjectWithTag ("Player2");
			player2alive = true;
			arr.Add (Hero);
			arr.Add (Hero2);
		}
		// In two-player mode the enemy starts on player 1, and Update retargets the nearer one.
		if (players == 1 && firstPlayer == 1)
			target = Hero.transform;
		if (players == 1 && firstPlayer == 2)
			target = Hero2.transform;
		if (players == 2)
			target = Hero.transform;

        Camera1 script = camera1.GetComponent (typeof(Camera1)) as Camera1;
        bool bossEnabled = script.bossEnabled;

        // Rolled once, and never while the camera reports a boss fight.
        if (Random.value < rangedPercentage && bossEnabled == false)
			canShoot = true;
		else
			canShoot = false;
	}

	Collider[] hitColliders; 
    public Vector3 center;
    float enemies = 0;
    float radius = 1;

	bool canMove = true; // used when more than one
    void Update()
    {
		// Collects every collider within one unit, which `Scan` then counts.
		hitColliders = Physics.OverlapSphere (transform.position, radius);
		
		enemies = 0;
		Scan ();
		// Each "Enemy"-tagged collider adds 0.5. Three give 1.5 and stop movement if the camera is
		// no more than 8 units ahead on x. Exactly two give 1 and free it again. Other counts keep
		// the last value.
		if (enemies > 1)
		if (camera1.transform.position.x - transform.position.x <= 8) {
			canMove = false;
		}
		if (enemies == 1)
			canMove = true;

		// `player1alive` is only ever set true in Start, so once a hero is seen dead this enemy
		// keeps treating them as dead.
		if (players == 2 || firstPlayer == 1) {
			Shield script = Hero.GetComponent (typeof(Shield)) as Shield;
			facingRight = script.facingRight;
			shieldOn = script.shieldOn;

			PlayerHeath script2 = Hero.GetComponent (typeof(PlayerHeath)) as PlayerHeath;
			if (script2.health <= 0)
				player1alive = false;

		}


		if (players == 2 || firstPlayer == 2) {
			Shield2 script = Hero2.GetComponent (typeof(Shield2)) as Shield2;
			facingRight2 = script.facingRight;
			shieldOn2 = script.shieldOn;
			
			PlayerHeath2 script2 = Hero2.GetComponent (typeof(PlayerHeath2)) as PlayerHeath2;
			if (script2.health <= 0)
				player2alive = false;
		}
	
		// `minDistance` resets each frame, so `target` follows whichever hero is nearer now.
		if (players == 2 && player1alive == true && player2alive == true) {


			// minDistance starts afresh each frame, so the nearer player now is the target.
			minDistance = Mathf.Infinity;
			foreach(GameObject obj in arr) {
				
				var distance = Vector3.Distance(gameObject.transform.position, obj.transform.position);
				if(distance < minDistance) {
					closest = obj.transform;
					minDistance = distance;
				}
			}
			target = closest;
		}
		
		// With one hero dead, the survivor is the only target.
		if (players == 2 && player2alive == false)
			target = Hero.transform;
		
		if (players == 2 && player1alive == false)
			target = Hero2.transform;
		
		if (players == 2 && player1alive == true && player2alive == true)
			twoAlive = true;
		else
			twoAlive = false;

			// Example: with speed 2 and multiplier 1.5, speed becomes 3 while both live and 2
			// after one dies.
			if (twoAlive == true && low == true) {
				low = false;
				speed *= twoplayerMulti;
				damage *= twoplayerMulti;
			}

			if (twoAlive == false && low == false) {
				low = true;
				speed /= twoplayerMulti;
				damage /= twoplayerMulti;
		}
		// The camera has moved past this enemy, so the walk range grows to 100 for good.
		if (camera1.transform.position.x - transform.position.x > 0)
			MaxDist = 100;

		if (target == Hero)
		{
			Shield script = Hero.GetComponent (typeof(Shield)) as Shield;
			facingRight = script.facingRight;
			shieldOn = script.shieldOn;
		}
		
		if (target == Hero2)
		{
			Shield2 script = Hero2.GetComponent (typeof(Shield2)) as Shield2;
			facingRight = script.facingRight;
			shieldOn = script.shieldOn;
		}

		// `frontAttack` true means the enemy stands to the target's right and strikes leftward. At
		// equal x the last value is kept.
		if (transform.position.x > target.transform.position.x)
			frontAttack = true;

		if (transform.position.x < target.transform.position.x)
			frontAttack = false;
		
		// Distance moved this frame: speed 3 at 60 frames per second moves 0.05 units.
		var step = speed * Time.deltaTime;
		// `canAttack` is cleared before the coroutine starts, so only one `Attack` waits at a
		// time, and `CoolDown` sets it back later.
		if (Vector3.Distance (transform.position, target.position) <= MinDist) {
			if (animator.GetBool ("Anim") == false)
			if (animator.GetBool("Death") == false){
			animator.Play("IDLE");
			if(canAttack == true){
					canAttack = false;
					StartCoroutine(Attack());
				}
			}
		}



		// Walking needs the camera within `MaxDist`, the target at least `MinDist` away, no
		// animation lock, no death and `canMove`. At exactly `MinDist` this block and the idle
		// block above both run.
		if (Vector3.Distance(transform.position, camera1.transform.position) <= MaxDist){
		if (Vector3.Distance(transform.position, target.position) >= MinDist){
			if (animator.GetBool ("Anim") == false)
			if (animator.GetBool("Death") == false)
			if (canMove == true){
			transform.position = Vector3.MoveTowards(transform.position, target.position, step);
			animator.Play("WALK");}
	}
}

		// `Ranged` clears `canShoot` before its first wait and nothing sets it again, so an enemy
		// fires at most one shot.
		if (canShoot == true) {
            Sight = 8;
			if (Vector3.Distance(transform.position, target.position) <= Sight)
			if(animator.GetBool("Death") == false)
			if (canShoot == true)
				StartCoroutine(Ranged());
		}
		
		
        // Flips the model through `localScale` and sets the ray direction that `raycast` uses.
        if (frontAttack == false)
		if (animator.GetBool ("Death") == false){
			transform.localScale = right;
			DirectionRay1 = transform.TransformDirection(Vector3.right);}

        if (frontAttack == true)
		if (animator.GetBool ("Death") == false){
			transform.localScale = left;
			DirectionRay1 = transform.TransformDirection(Vector3.left);}
	}

	
	/// <summary>
	/// Waits `attackWait`, then swings only if alive and "Anim" is free. `Random.value` &gt;= 0.5
	/// plays ATTACK2, otherwise ATTACK1. It holds "Anim" and `attacking` for another `attackWait`,
	/// which keeps `LightDamage` and the other damage handlers from interrupting.
	/// </summary>
	public virtual IEnumerator  Attack (){
            yield return new WaitForSeconds(attackWait);
            Debug.Log ("ATTACK");
        if (animator.GetBool("Death") == false)
            if (animator.GetBool("Anim") == false) {

                if (Random.value >= 0.5f)
                {
					animator.Play("ATTACK2");
                    animator.SetBool("Anim", true);
                }
                else
                {
                    animator.Play("ATTACK1");
                    animator.SetBool("Anim", true);
                }

            StartCoroutine(raycast());
            // Started by name so `Flash` can stop and restart it.
            StartCoroutine("CoolDown", 2.0f);
			SFX.SendMessage ("Swing", null, SendMessageOptions.DontRequireReceiver);
			attacking = true;
			yield return new WaitForSeconds(attackWait);
			attacking = false;
			animator.SetBool("Anim", false);
		}
            // Another animation (RANGED) holds Anim: no swing this time, and the next may start.
            else canAttack = true;
	}
	
	/// <summary>
	/// `canAttack` is false for `attackWait` seconds, then another swing may begin.
	/// </summary>
	public virtual IEnumerator  CoolDown ( float someParameter  ){

		canAttack = false;
		yield return new WaitForSeconds(attackWait);
		canAttack = true;
	}
	
	/// <summary>
	/// Restarts the cooldown, so the enemy cannot attack for a full `attackWait` from this call.
	/// </summary>
	public virtual void  Flash (){
		StopCoroutine ("CoolDown");
		StartCoroutine("CoolDown", 2.0f);
	}

	public virtual void  Scan (){
		foreach (Collider hit in hitColliders) {
			
			if(hit.gameObject.tag == "Enemy"){
				enemies = enemies + 0.5f;
			}}}

    /// <summary>
    /// After `animWait`, casts three rays of length `range`: one from the centre and two offset 0.4
    /// on z. `hitDetect` runs up to its first yield at once, so it reads `Hit1` from the ray just
    /// cast. Its `playerhit` flag then stops later rays in this swing from applying damage again.
    /// </summary>
    public virtual IEnumerator raycast()
    {
		
        yield return new WaitForSeconds(animWait);

	    Vector3 rayPositionUp = transform.position + new Vector3(0, 0, 0.4f);
		Vector3 rayPositionDown = transform.position - new Vector3(0, 0, 0.4f);
        Vector3 rayPosition = transform.position;

        Debug.DrawRay(rayPosition, DirectionRay1 * range, Color.blue);
		Debug.DrawRay(rayPositionUp, DirectionRay1 * range, Color.blue);
		Debug.DrawRay(rayPositionDown, DirectionRay1 * range, Color.blue);

		if(Physics.Raycast(rayPositionUp, DirectionRay1, out Hit1, range ))
				StartCoroutine(hitDetect());
		if(Physics.Raycast(rayPositionDown, DirectionRay1, out Hit1, range ))
				StartCoroutine(hitDetect());
		if(Physics.Raycast(rayPosition, DirectionRay1, out Hit1, range ))
				StartCoroutine(hitDetect());
    }

    /// <summary>
    /// Without a shield, the hero takes damage and is knocked away from the enemy. With a shield
    /// facing away from the enemy, the hero still takes damage. With a shield facing the enemy, the
    /// hero is only knocked back and the Block sound plays. Player 1 uses `shieldOn` and
    /// `facingRight`; Player2 uses `shieldOn2` and `facingRight2`.
    /// </summary>
    public virtual IEnumerator hitDetect()
    {
        if (Hit1.collider.gameObject.tag == "Player")
	    {
		    if (shieldOn == false && frontAttack == true && playerhit == false){
                Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		        Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
		    }
	
		    if (shieldOn == false && frontAttack == false && playerhit == false){
                Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		        Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
        }
	
		    if (frontAttack == true && facingRight == false && shieldOn == true && playerhit == false){
                Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		        Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
            }

		    if (frontAttack == false && facingRight == true && shieldOn == true && playerhit == false){
                Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		        Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
            }
	
		    if (frontAttack == true && shieldOn == true && facingRight == true && playerhit == false){
		        Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
                SFX.SendMessage ("Block", null, SendMessageOptions.DontRequireReceiver);
                }

		    if (frontAttack == false && shieldOn == true && facingRight == false && playerhit == false){
		        Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
                SFX.SendMessage ("Block", null, SendMessageOptions.DontRequireReceiver);
                }
       }


		if (Hit1.collider.gameObject.tag == "Player2")
		{
			if (shieldOn2 == false && frontAttack == true && playerhit == false){
				Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
			}
			
			if (shieldOn2 == false && frontAttack == false && playerhit == false){
				Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
			}
			
			if (frontAttack == true && facingRight2 == false && shieldOn2 == true && playerhit == false){
				Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
			}
			
			if (frontAttack == false && facingRight2 == true && shieldOn2 == true && playerhit == false){
				Hit1.collider.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
			}
			
			if (frontAttack == true && shieldOn2 == true && facingRight2 == true && playerhit == false){
				Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
				SFX.SendMessage ("Block", null, SendMessageOptions.DontRequireReceiver);
			}
			
			if (frontAttack == false && shieldOn2 == true && facingRight2 == false && playerhit == false){
				Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
				SFX.SendMessage ("Block", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Hitting the shield collider knocks back the player who owns the shield, its parent.
		if (Hit1.collider.gameObject.tag == "Shield"){
            // The Block sound plays even when `playerhit` already blocks the knockback.
            SFX.SendMessage ("Block", null, SendMessageOptions.DontRequireReceiver);
			if (frontAttack == true && playerhit == false)
				Hit1.transform.parent.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
			if (frontAttack == false && playerhit == false)
				Hit1.transform.parent.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
		}

        // A 0.1-second window in which further hits change nothing.
        playerhit = true;
        yield return new WaitForSeconds(0.1f);
        playerhit = false;
	}
	
	/// <summary>
	/// Holds "Anim" and plays RANGED, then after 0.6 seconds spawns the bullet one unit above the
	/// muzzle. The bullet ignores this enemy's own collider. The push is scaled by
	/// `fixedDeltaTime`, so 1000 at 0.02 gives a force of 20, leftward when `frontAttack` is true.
	/// `RangedAfter` frees "Anim" 0.6 seconds later.
	/// </summary>
	public virtual IEnumerator  Ranged (){

		canShoot = false;

		if (animator.GetBool("Death") == false) {

			animator.SetBool("Anim", true);
            animator.Play("RANGED");
            yield return new WaitForSeconds(0.6f);

			Transform  bullet = Instantiate(bulletPrefab, myMuzzle.transform.position + Vector3.up, Quaternion.identity);
			Physics.IgnoreCollision(bullet.GetComponent<Collider>(), gameObject.GetComponent<Collider>());

			if (frontAttack == true) {
				bullet.GetComponent<Rigidbody>().AddForce(transform.right * (-1) * shootForce * Time.fixedDeltaTime);
				StartCoroutine(RangedAfter());
			}

			if (frontAttack == false) {
				bullet.GetComponent<Rigidbody>().AddForce(transform.right * shootForce * Time.fixedDeltaTime);
				StartCoroutine(RangedAfter());
			}
        }
    }

	public virtual IEnumerator RangedAfter(){
		yield return new WaitForSeconds(0.6f);
		animator.SetBool("Anim", false);
	}


	/// <summary>
	/// All six damage handlers do the same thing: play DAMAGE unless a swing is under way or the
	/// enemy is dead.
	/// </summary>
	public virtual void  LightDamage (){
		if (attacking == false)
		if(animator.GetBool("Death") == false)
        animator.Play("DAMAGE");
	}
	
	public virtual void  LightDamage2 (){
		if (attacking == false)
		if (animator.GetBool("Death") == false)
        animator.Play("DAMAGE");
	}

	public virtual void  StrongDamage (){
		if (attacking == false)
			if (animator.GetBool("Death") == false)
            animator.Play("DAMAGE");
	}
	
	public virtual void  StrongDamage2 (){
		if (attacking == false)
			if (animator.GetBool("Death") == false)
            animator.Play("DAMAGE");
	}

	public virtual void  PistolDamage (){
		if (attacking == false)
			if (animator.GetBool("Death") == false)
            animator.Play("DAMAGE");
	}

	
	public virtual void  PistolDamage2 (){
		if (attacking == false)
			if (animator.GetBool("Death") == false)
            animator.Play("DAMAGE");
	}
}
