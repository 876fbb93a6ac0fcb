using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class FinalBoss : MonoBehaviour
{
   
    public Transform target;
	public float twoplayerMulti;
	public float speed;
    public float damage =15;
	public float rangedPercentage;
    public float MaxDist = 15;
    public float MinDist = 1.5f;
    public float attackWait = 1;
    public float animWait;
    public bool frontAttack = false;
    public float range = 1.5f;
    public float shootForce;
    public Transform bulletPrefab;
    public Transform myMuzzle;
    public Vector3 right;
	public Vector3 left;
    public Transform[] teleSpots;
    public float delay = 4;


    private bool attacking = false;						//a value to see if attack needs to be canceled
    private float Sight;								// a float for boss' enemy scan range
    private GameObject SFX;
    private GameObject camera1;
    private Animator animator;							//animator variable
    private bool canAttack = true;						// give bool canAttack
    private bool canShoot;								//is ranged enabled
    private bool facingRight;							//is player facing right
    private bool shieldOn;								// a value to see if player's shield is on
    private bool facingRight2;							//is player facing right
    private bool shieldOn2;								// a value to see if player's shield is on
    private Shield targetScript2;
    private Shield2 targetScript3;
    private Vector3 DirectionRay1;						//ray for enemy hit detection
    private bool playerhit = false;						// a value to see if player is currently hit, this is used to make sure the player is only hit once per attack
    private RaycastHit Hit1;							// a value to see if ray hits
    private GameObject Hero;							//player 1 holder
    private GameObject Hero2;							//player 2 holder
    private float players;								//how many players are there
    private float firstPlayer;							//which player chooced first?
    private bool player1alive = false;					//is player 1 alive?
    private bool player2alive = false;					//is player 2  alive?
    private bool twoAlive;
    private bool low = true;
    private UnityScript.Lang.Array arr = new UnityScript.Lang.Array();
    private float minDistance;
    private Transform closest;
    private GameObject parent;
    private System.Object hitColliders;				// an array of hits for boss' enemy scan
    public Vector3 center;
    private float enemies;
    private float radius = 1;
    private bool canMove = true;
    private int spot;
    public int hitCounter;
    public int hitsTillTeleport = 5;
    private SpriteRenderer spriteRenderer;

    void Start()
    {
        parent = GameObject.Find("ENTIRE SHIP");
        transform.parent = parent.transform;
        SFX = GameObject.FindGameObjectWithTag("SFX");		// find the SFX library		
        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
        camera1 = GameObject.FindGameObjectWithTag("MainCamera");
        animator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        // firstPlayer chooses which player exists in single-player; with two players both are
        // looked up.
        if (players == 2 || firstPlayer == 1)
        {
            Hero = GameObject.FindGameObjectWithTag("Player");		// find player object
            player1alive = true;
        }
        if (players == 2 || firstPlayer == 2)
        {
            Hero2 = GameObject.FindGameObjectWithTag("Player2");		// find player object
            player2alive = true;
			// The list needs both players in slots 0 and 1; Push adds Hero, which is only set if
			// player 1 was found, so slot 0 holds whatever Hero is.
			arr.Push(Hero);
			arr[1] = Hero2;
        }

        if (players == 1 && firstPlayer == 1) target = Hero.transform;
        if (players == 1 && firstPlayer == 2) target = Hero2.transform;
        if (players == 2) target = Hero.transform;
        Camera1 cam = camera1.GetComponent<Camera1>();
        bool bossEnabled = cam.bossEnabled;									// is ranged enabled?
        // Only some bosses shoot, by rangedPercentage chance, and none does when the camera
        // already reports a boss shooter.
        if ((Random.value < rangedPercentage) && !bossEnabled) canShoot = true; //if it's not already active by another enemy, allow boss to have a chance to shoot
        else canShoot = false;
    }

    /// <summary>
    /// Hides the sprite for half a second while moving to a teleport spot, then shows it again;
    /// position changes at once, only visibility is delayed.
    /// </summary>
    IEnumerator Teleport()
    {
        spriteRenderer.enabled = false;
        // Random.Range with int arguments excludes the upper bound, so picks run 0 to Length-1;
        // with an empty array the index throws.
        spot = Random.Range(0, teleSpots.Length);
        transform.position = teleSpots[spot].transform.position;
        yield return new WaitForSeconds(0.5f);
        spriteRenderer.enabled = true;
    }

    void Update()
    {
        hitColliders = Physics.OverlapSphere(transform.position, radius);
        {
            enemies = 0;
            Scan();
            // With at most one counted enemy the boss may only move while within 8 units behind
            // the camera on x.
            if (enemies <= 1)
            {
                if (camera1.transform.position.x - transform.position.x <= 8)
                    canMove = true;
                else canMove = false;
            }
            else canMove = true;
            if (enemies == 1) canMove = true;
        }
        if (players == 2 || firstPlayer == 1)
        {
            Shield targetScript = (Shield)Hero.GetComponent(typeof(Shield));		// find the shield script
            facingRight = targetScript.facingRight;									// is player facing right?
            shieldOn = targetScript.shieldOn;										// is the shield active?
            PlayerHeath selectedHealth = (PlayerHeath)Hero.GetComponent(typeof(PlayerHeath));
            if (selectedHealth.health <= 0)											// is player dead?
            {
                player1alive = false;	
            }
        }
        if (players == 2 || firstPlayer == 2)
        {
			
            Shield2 targetScript = (Shield2)Hero2.GetComponent(typeof(Shield2));		// find the shield script
            facingRight2 = targetScript.facingRight;									// is player facing right?
            shieldOn2 = targetScript.shieldOn;										// is the shield active?
            PlayerHeath2 selectedHealth = (PlayerHeath2)Hero2.GetComponent(typeof(PlayerHeath2));
           if (selectedHealth.health <= 0)											// is player dead?
            {
                player2alive = false;
            }
        }
		if(players == 2 && player1alive && player2alive){
		    // Picks the nearer of the two players; minDistance starts afresh each frame.
		    minDistance = Mathf.Infinity;
		    foreach (GameObject hero in arr) {
			var dist = Vector3.Distance(gameObject.transform.position,hero.transform.position);
			if (dist < minDistance) {
				closest = hero.transform;
				minDistance = dist;
			}
		}
		target = closest;
		}
		
		// When one of two players is dead the survivor becomes the target, overriding the
		// nearest-player choice.
		if(players == 2 && (!player2alive)) target = Hero.transform;
		if(players == 2 && (!player1alive)) target = Hero2.transform;
		
		
		
		if(players == 2 && player1alive && player2alive) twoAlive = true;
		else twoAlive = false;
		// The low flag makes the buff apply once on entering the two-alive state and undo once on
		// leaving it; without it speed and damage would multiply every frame.
		if(twoAlive == true && low == true){
		low = false;
		// With twoplayerMulti 1.5, speed 4 becomes 6 and back to 4 when a player dies; a
		// multiplier of zero would make the division undefined.
		speed *= twoplayerMulti;
		damage *= twoplayerMulti;}
		
		if(!twoAlive && !low){
			low = true;
			speed /= twoplayerMulti;
			damage /= twoplayerMulti;}
        // Once the camera is at or left of the boss on x, MaxDist jumps to 100 and stays there,
        // letting the boss chase from much farther away.
        if (camera1.transform.position.x - transform.position.x <= 0) MaxDist = 100;
        // target is a Transform and Hero a GameObject, so this comparison checks object identity
        // across types rather than which player is chosen.
        if (target == Hero)
        {
            Shield targetScript = (Shield)Hero.GetComponent(typeof(Shield));		// find the shield script
            facingRight = targetScript.facingRight;									// is player facing right?
            shieldOn = targetScript.shieldOn;										// is the shield active?
        }
        if (target == Hero2)
        {
            Shield2 targetScript = (Shield2)Hero2.GetComponent(typeof(Shield2));		// find the shield script
            facingRight = targetScript.facingRight;									// is player facing right?
            shieldOn = targetScript.shieldOn;										// is the shield active?
        }
        // Exactly equal x sets true then false, so a tie ends with frontAttack false.
        if (transform.position.x >= target.transform.position.x) frontAttack = true;				//where is player?
        if (transform.position.x <= target.transform.position.x) frontAttack = false;
        var step = speed * Time.deltaTime;																//movement speed based on time
        // In range and not mid-animation: stand idle and start one attack; canAttack blocks a
        // second coroutine until the cooldown ends.
        if ((Vector3.Distance(transform.position, target.position) <= MinDist) && !animator.GetBool("Anim") && !animator.GetBool("Death"))
        {																								// if close enough to player, start attack process
            animator.Play("IDLE");
            if (canAttack == true)
            {
                canAttack = false;
                StartCoroutine(Attack());
            }
        }
		 // Walk only while near the camera, not yet in attack range, not animating or dead, and
		 // allowed to move by the enemy scan.
		 if (Vector3.Distance(transform.position, camera1.transform.position) <= MaxDist && Vector3.Distance(transform.position, target.position) >= MinDist && !animator.GetBool("Anim") && !animator.GetBool("Death") && canMove == true)
       {
        transform.position = Vector3.MoveTowards(transform.position, target.position, step);
            animator.Play("WALK");
        }
        if (canShoot == true)																		//if shooting is enabled
		{
            Sight = 8; //look within 8 meters
            // canShoot is cleared inside Ranged before any yield, so this starts at most one
            // ranged attack per boss.
            if ((Vector3.Distance(transform.position, target.position) <= Sight) && !animator.GetBool("Death") && canShoot == true) StartCoroutine(Ranged()); //if player is in 8m, shoot!
            
        }
        
        // Flips the sprite through localScale and points the hit ray the way the boss faces; the
        // right and left vectors must be set in the inspector or the scale becomes zero.
        if (!frontAttack && !animator.GetBool("Death"))								// flip attacking ray to see if hitting or not
        {
            transform.localScale = right;
            DirectionRay1 = transform.TransformDirection(Vector3.right);
        }
        if (frontAttack == true && !animator.GetBool("Death"))
        {
            transform.localScale = left;
            DirectionRay1 = transform.TransformDirection(Vector3.left);
        }
    }

    public IEnumerator Attack()
    {
        // Waits attackWait before swinging, then rechecks Death and Anim since either may have
        // changed during the wait.
        yield return new WaitForSeconds(attackWait);																		// wait for player to start attack anim
        if (!animator.GetBool("Death") && !animator.GetBool("Anim")){			// if still attacking, continue, otherwise game crashes								// if not dead
            if ((Random.value >= 0.5f))																			// randomizer for heavy or light
            {
                animator.Play("ATTACK1");																		// play heavy attack after delay
                animator.SetBool("Anim", true);
            }
            else
            {
                animator.Play("ATTACK2");																		// play light attack after delay
                animator.SetBool("Anim", true);
            }

            StartCoroutine(raycast());
            // Started by name so Flash can stop it with StopCoroutine by name; the 2.0 argument is
            // unused and the wait is attackWait.
            StartCoroutine("CoolDown", 2.0f); // start cooldown

            SFX.SendMessage("Swing", null, SendMessageOptions.DontRequireReceiver);		// swing effect
            attacking = true;

            yield return new WaitForSeconds(attackWait);
            attacking = false;
            animator.SetBool("Anim", false);
        }
        else canAttack = true;                      // another animation holds Anim: no swing this time, the next may start
    }
    public IEnumerator CoolDown(float someParameter)
    {
        canAttack = false;
        yield return new WaitForSeconds(attackWait);
        canAttack = true;
    }
    /// <summary>
    /// Restarts the cooldown so the boss cannot attack for another attackWait from now.
    /// </summary>
    public void Flash()
    {
        StopCoroutine("CoolDown");
        StartCoroutine("CoolDown", 2.0f);
    }
    public void Scan()
    {
        foreach (Collider collider in (Collider[])hitColliders)
        {
            // Each enemy collider in the sphere adds 0.5, so two enemy colliders count as one; the
            // boss's own collider can count too if tagged Enemy.
            if (collider.gameObject.tag == "Enemy") enemies = enemies + 0.5f;
        }


    }
    public IEnumerator raycast()
    {


        yield return new WaitForSeconds(animWait);
        // Three parallel rays offset 0.4 along z so a player slightly in front or behind in depth
        // is still hit.
        Vector3 rayPositionUp = transform.position + new Vector3(0, 0, 0.4f);
        Vector3 rayPositionDown = transform.position - new Vector3(0, 0, 0.4f);
        Vector3 rayPosition = transform.position;
        Debug.DrawRay(rayPosition, DirectionRay1 * range,Color.blue);
        Debug.DrawRay(rayPositionUp, DirectionRay1 * range, Color.blue);
        Debug.DrawRay(rayPositionDown, DirectionRay1 * range, Color.blue);

        // Each ray that hits starts hitDetect, but all share Hit1, so a later raycast overwrites
        // the hit seen by earlier coroutines.
        if (Physics.Raycast(rayPositionUp, DirectionRay1, out Hit1, range))
        StartCoroutine(hitDetect());
        if (Physics.Raycast(rayPositionDown, DirectionRay1, out Hit1, range))
        StartCoroutine(hitDetect());
        if (Physics.Raycast(rayPosition, DirectionRay1, out Hit1, range))
        StartCoroutine(hitDetect());
    }
    /// <summary>
    /// Applies damage and knockback by comparing boss side with the player's facing and shield; a
    /// shield only blocks when the player faces the boss.
    /// </summary>
    public IEnumerator hitDetect()
    {


        if (Hit1.collider.gameObject.tag == "Player")
        {
            // playerhit is set at the end of the first run with no yield before it, so later runs
            // within 0.1 s do nothing; this keeps one swing from hitting three times.
            if (!shieldOn && (frontAttack == true) && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
            }
            if (!shieldOn && !(frontAttack) && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
            }
            if ((frontAttack == true) && !facingRight && (shieldOn == true) && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
            }
            if (!(frontAttack) && facingRight && (shieldOn == true) && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
            }
            if ((frontAttack == true) && (shieldOn == true) && facingRight && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
                SFX.SendMessage("Block", null, SendMessageOptions.DontRequireReceiver);
            }
            if (!(frontAttack) && (shieldOn == true) && !facingRight && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
                SFX.SendMessage("Block", null, SendMessageOptions.DontRequireReceiver);
            }
        }
        if (Hit1.collider.gameObject.tag == "Player2")
        {
            if (!shieldOn2 && (frontAttack == true) && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
            }
            if (!shieldOn2 && !(frontAttack) && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
            }
            if ((frontAttack == true) && !facingRight2 && (shieldOn2 == true) && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
            }
            if (!(frontAttack) && facingRight2 && (shieldOn2 == true) && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
            }
            if ((frontAttack == true) && (shieldOn2 == true) && facingRight2 && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
                SFX.SendMessage("Block", null, SendMessageOptions.DontRequireReceiver);
            }
            if (!(frontAttack) && (shieldOn2 == true) && !facingRight2 && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
                SFX.SendMessage("Block", null, SendMessageOptions.DontRequireReceiver);
            }
        }
        // A direct hit on a shield collider knocks back the current target, which may not be the
        // player owning that shield.
        if (Hit1.collider.gameObject.tag == "Shield")					// if shield, just play sound and knock back
        {
			SFX.SendMessage("Block", null, SendMessageOptions.DontRequireReceiver);
            if ((frontAttack == true) && !playerhit)
            {
                target.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
            }
            if (!(frontAttack == true) && !playerhit)
            {
                target.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
            }
        }
        if (Hit1.collider.gameObject.tag == "Player" || Hit1.collider.gameObject.tag == "Player2" || Hit1.collider.gameObject.tag == "Shield")
            playerhit = true;							//disables replication of damage into player; a wall or enemy hit does not
        yield return new WaitForSeconds(0.1f);
        playerhit = false;								//enables more damage
    }

    public IEnumerator Ranged()
    {
        // Shooting is a one-time event: canShoot is never set true again in this class.
        canShoot = false;																	//make sure more dragons cant fire at the same time!
        if (!animator.GetBool("Death"))																//as long as they arent dead!
        {
            animator.SetBool("Anim", true);													//breaks out of the walking loop
            animator.Play("RANGED");														//plays ranged attack
            yield return new WaitForSeconds(0.6f);											//waits for the shot to come out in the animation
            // Spawns one unit above the muzzle and ignores collision with the boss so the shot
            // does not hit its shooter.
            Transform bullet = Instantiate(bulletPrefab, myMuzzle.transform.position + Vector3.up, Quaternion.identity);
            Physics.IgnoreCollision(bullet.GetComponent<Collider>(), gameObject.GetComponent<Collider>());
            if (frontAttack == true)																	//if the dragon is facing forwards, then...
            {
                // Force is scaled by fixedDeltaTime, so shootForce must be large; e.g. 5000 at
                // 0.02 gives an impulse-like push of 100.
                bullet.GetComponent<Rigidbody>().AddForce(transform.right * -1 * shootForce * Time.fixedDeltaTime);		//fire the bullet out of the muzzle object
                StartCoroutine(RangedAfter());
            }
            if (!frontAttack)																		//if the dragon is facing backwards, then...
            {
                bullet.GetComponent<Rigidbody>().AddForce(transform.right * shootForce * Time.fixedDeltaTime); ;		//fire the bullet out of the muzzle object the other way
                StartCoroutine(RangedAfter());
            }
        }
    }
    public IEnumerator RangedAfter()
    {
        yield return new WaitForSeconds(0.6f);													//delays breaking out of the loop
        animator.SetBool("Anim", false);														//breaks out of the loop
    }
    public void LightDamage()																	//what happens when player 1's pistol hits
    {
        if (GetComponent<Health>().health > 0) HitCounter();
    }
    public void LightDamage2()																	//what happens when player 2's pistol hits
    {
        if (GetComponent<Health>().health > 0) HitCounter();
    }
    public void StrongDamage()																	//what happens when player 1's melee hits
    {
        if (!(GetComponent<Health>().health <= 0)) HitCounter();
    }
    public void StrongDamage2()																	//what happens when player 2's melee hits
    {
        // Unlike the other melee handler this also plays the damage animation before counting, so
        // it can play twice for one hit.
        if (attacking == false && !(GetComponent<Health>().health <= 0)) animator.Play("DAMAGE");

        if (!(GetComponent<Health>().health <= 0)) HitCounter();
    }
    /// <summary>
    /// Pistol hits here only animate and never add to the teleport counter.
    /// </summary>
    public void PistolDamage()
    {
        if (attacking == false && !(GetComponent<Health>().health <= 0)) animator.Play("DAMAGE");
    }
    public void PistolDamage2()
    {
        if (attacking == false && !(GetComponent<Health>().health <= 0)) animator.Play("DAMAGE");
    }
    /// <summary>
    /// Counts hits taken; on reaching the threshold the counter resets and the boss teleports,
    /// otherwise it plays the damage animation unless mid-swing.
    /// </summary>
    public void HitCounter()
    {
        hitCounter++;
        if (hitCounter >= hitsTillTeleport)
        {
            hitCounter = 0;
            StartCoroutine(Teleport());
            // Each teleport lowers the threshold by one until it reaches 2, so teleports come
            // faster as the fight goes on; e.g. 5, then 4, 3, 2, 2.
            if (hitsTillTeleport > 2) hitsTillTeleport--;
        }
        else if (attacking == false)
            animator.Play("DAMAGE");
    }
}
