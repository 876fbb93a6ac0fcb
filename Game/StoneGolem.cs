/*
 * Runs a boss that walks between two target transforms: it waits at the first, does a smash at the
 * second, and swings when the linked BossScanner reports a player. Update reads shield state from
 * whichever players PlayerPrefs enables, moves the boss, speeds it up from the GolemHealth value
 * and starts the attack coroutines. Attack and smashMove share the animator's "Anim" flag and
 * canAttack to gate each other; both start raycast. raycast stores each hit in Hit1 and calls
 * hitDetect, which sends damage or knockback messages and uses playerhit to block repeat hits for
 * 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StoneGolem : MonoBehaviour {
	public GameObject idleBoss;
	public GameObject player1;
	public GameObject player2;
	public GameObject boss2;
	
	public float smashTime = 3.0f;
	public float speed;
	public float damage = 15.0f;
	public float attackWait = 1;
	public float animWait;
	public bool frontAttack;
	public Animator animator;	
	public float range = 1.5f; //distance enemy will attack
	public float playerView;
	public Vector3 right;
	public Vector3 left;
	public Transform target1;
	public Transform target2; //enemy destination
	public Transform boss;
	public BossScanner targetScript;
	
	public bool moving = true;
	private bool facingRight;
	private bool shieldOn;	
	private bool facingRight2;
	private bool shieldOn2;
	private int nextTarget = 1;
	private float health;
	private float maxhealth;
	private Vector3 lastPos;
	private Vector3 bossVel;
	
    private RaycastHit Hit1;
    private Vector3 DirectionRay1;
    private bool playerhit;
    private bool canAttack = true;
    private float players;
    private float firstPlayer;
    private GolemHealth targetScript4;
    private GameObject SFX;
    
	public void Start () {
		SFX = GameObject.FindGameObjectWithTag ("SFX");
		idleBoss.SetActive(false);
		animator = GetComponent<Animator>();
		// With two players both are looked up; otherwise firstPlayer picks which one, and the
		// other keeps its Inspector value.
		players = PlayerPrefs.GetFloat ("players");
	    firstPlayer = PlayerPrefs.GetFloat ("firstPlayer");
	    if (players == 2 || firstPlayer == 1)
		player1 = GameObject.FindGameObjectWithTag ("Player");
		if (players == 2 || firstPlayer == 2)
		player2 = GameObject.FindGameObjectWithTag ("Player2");
		// Health at Start is kept as the full value that the speed-up thresholds in Update are
		// measured against.
		targetScript4 = boss2.GetComponent<GolemHealth>();
		maxhealth = targetScript4.health;
	}
	public void Update () {
		if (players == 2 || firstPlayer == 1) {
			Shield shieldScript = player1.GetComponent<Shield>();
			facingRight = shieldScript.facingRight;
			shieldOn = shieldScript.shieldOn;
		}
		if (players == 2 || firstPlayer == 2) {
			Shield2 shieldScript2 = player2.GetComponent<Shield2>();
			facingRight2 = shieldScript2.facingRight;
			shieldOn2 = shieldScript2.shieldOn;
		}
		playerView = targetScript.player;
		// On the first frame lastPos is still Vector3.zero, so that frame's delta is the boss's
		// whole position.
		Vector3 deltaPos = boss.position - lastPos;
		lastPos = boss.position;
		bossVel = deltaPos / Time.deltaTime;
		// Reset to true every frame, so hitDetect sees it as true unless something else changes it
		// in between.
		frontAttack = true;
		DirectionRay1 = transform.TransformDirection(Vector3.left);
		
		float step = speed * Time.deltaTime;
		// Movement pauses while an attack animation ("Anim") or death is flagged, so the golem
		// stands still mid-swing.
		if (nextTarget == 1 && !animator.GetBool("Anim") && !animator.GetBool("Death")) {
		    transform.position = Vector3.MoveTowards(transform.position, target1.position, step);
		}
		if (nextTarget == 2 && !animator.GetBool("Anim") && !animator.GetBool("Death")) {
		    transform.position = Vector3.MoveTowards(transform.position, target2.position, step);
		}
		// Unity's Vector3 equality is approximate and MoveTowards lands exactly on the target, so
		// this holds once arrived; each frame spent there starts another wait, and the first to
		// finish sets nextTarget to 2.
		if (transform.position == target1.position) StartCoroutine(pos1wait());
		if (transform.position == target2.position && canAttack == true) StartCoroutine(smashMove());
		health = targetScript4.health;
		// The second check runs after the first and overrides it; with maxhealth 300, health 150
		// gives speed 3.5 and smashTime 3, and health 100 gives speed 4 and smashTime 2.5. Neither
		// is ever reverted.
		if (!(maxhealth/2 < health)) {
			speed = 3.5f;
			smashTime = 3;
		}
		if (!(maxhealth/3 < health)) {
			speed = 4;
			smashTime = 2.5f;
		}
		 // Any positive value from the scanner starts a swing, provided no animation is running
		 // and the cooldown is over.
		 if (!(playerView <= 0) && !animator.GetBool("Anim") && !animator.GetBool("Death") && canAttack == true) StartCoroutine(Attack());
		 if (moving == true && !animator.GetBool("Death") && !animator.GetBool("Anim")) animator.Play ("WALK");
		 // Standing on either target counts as not moving, which switches the animation below to
		 // IDLE.
		 if ((transform.position == target1.position) || (transform.position == target2.position)) moving = false; else moving = true;
		 if (!moving && !animator.GetBool("Anim") && !animator.GetBool("Death")) animator.Play ("IDLE");
		
	}
	/// <summary>
	/// Delays the move to the second target by smashTime, which shrinks as the boss loses health.
	/// </summary>
	public IEnumerator pos1wait () {
		yield return new WaitForSeconds( smashTime);
		nextTarget = 2;
	}
	/// <summary>
	/// Clearing canAttack first stops Update from starting another smash or a swing in the same
	/// frame. The full cycle is 0.5 s to the sound, then smashTime, then 0.433 s of RESET before
	/// the boss heads back to target1; if Death is set by then, canAttack stays false.
	/// </summary>
	public IEnumerator smashMove () {
	    canAttack = false;
	    if (!animator.GetBool("Death") && !animator.GetBool("Anim")) {
	        animator.Play ("ATTACK2");
		    animator.SetBool("Anim", true);
		    StartCoroutine(raycast());
		    yield return new WaitForSeconds(0.5f);
		    SFX.SendMessage("Smash", SendMessageOptions.DontRequireReceiver);
		    yield return new WaitForSeconds( smashTime);
	        if (!animator.GetBool("Death")) {
	            animator.Play ("RESET");
		        yield return new WaitForSeconds(0.433f);
		        animator.SetBool("Anim", false);
		        canAttack = true;
		        nextTarget = 1;
		    }
	    }
	}
	
    /// <summary>
    /// The swing holds "Anim" for 0.92 s and then waits attackWait seconds before another attack
    /// can start.
    /// </summary>
    public IEnumerator Attack () {
	    canAttack = false;
	    if (!animator.GetBool("Death") && !animator.GetBool("Anim")) {
		    animator.Play ("ATTACK1");
		    animator.SetBool("Anim", true);
		    StartCoroutine(raycast());
		    SFX.SendMessage("Swing", SendMessageOptions.DontRequireReceiver);
		    yield return new WaitForSeconds (0.92f);
		    animator.SetBool("Anim", false);
		    yield return new WaitForSeconds(attackWait);
		    canAttack = true;
	    }
	}	
	
/// <summary>
/// Waits animWait so the hit lands partway into the animation. Rays start at world z offsets +0.6,
/// 0, -0.8, -1.2 and -1.6 and point along the golem's local left; only three of them are drawn for
/// debugging.
/// </summary>
public IEnumerator raycast () {
        yield return new WaitForSeconds( animWait);
        Vector3 rayPositionUp = transform.position + new Vector3 (0, 0, 0.6f);
        Vector3 rayPositionDown = transform.position - new Vector3 (0, 0, 0.8f);
        Vector3 rayPositionDown2 = transform.position - new Vector3 (0, 0, 1.2f);
        Vector3 rayPositionDown3 = transform.position - new Vector3 (0, 0, 1.6f);
        Vector3 rayPosition = transform.position;
        Debug.DrawRay(rayPosition, DirectionRay1 * range, Color.blue);
        

        Debug.DrawRay(rayPositionUp, DirectionRay1 * range, Color.blue);
        
        Debug.DrawRay(rayPositionDown, DirectionRay1 * range, Color.blue);
         
    // StartCoroutine runs hitDetect up to its first yield at once, so it reads the Hit1 just
    // written. Its playerhit flag then makes later rays in this pass skip damage.
    if (Physics.Raycast(rayPositionUp, DirectionRay1, out Hit1, range)) StartCoroutine(hitDetect());
    if (Physics.Raycast(rayPositionDown, DirectionRay1, out Hit1, range)) StartCoroutine(hitDetect());
    if (Physics.Raycast(rayPositionDown2, DirectionRay1, out Hit1, range)) StartCoroutine(hitDetect());
    if (Physics.Raycast(rayPositionDown3, DirectionRay1, out Hit1, range)) StartCoroutine(hitDetect());
    if (Physics.Raycast(rayPosition, DirectionRay1, out Hit1, range)) StartCoroutine(hitDetect());
}

/// <summary>
/// Reads the shared Hit1, so it must run right after the Raycast that filled it.
/// </summary>
public IEnumerator hitDetect () {
        // When frontAttack is true, the three matching branches together cover every shield and
        // facing state, so a ray striking the player's own collider always deals damage; blocking
        // only happens through the Shield collider below.
        if (Hit1.collider.gameObject.tag == "Player") {
            if (!shieldOn && frontAttack == true && !playerhit) {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
           if (frontAttack == true && !facingRight && shieldOn == true && !playerhit) {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
            if (!frontAttack && facingRight == true && shieldOn == true && !playerhit) {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
            if (frontAttack == true && shieldOn == true && facingRight == true && !playerhit) {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
        }
        // Same rules for the second player, using that player's shield and facing values.
        if (Hit1.collider.gameObject.tag == "Player2") {
            if (!shieldOn2 && frontAttack == true && !playerhit) {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
           if (frontAttack == true && !facingRight2 && shieldOn2 == true && !playerhit) {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
            if (!frontAttack && facingRight2 == true && shieldOn2 == true && !playerhit) {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
            if (frontAttack == true && shieldOn2 == true && facingRight2 == true && !playerhit) {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
        }
        // A shield hit knocks back the player who owns the shield, found from the parent's tag,
        // and breaks the shield instead of dealing damage.
        if (Hit1.collider.gameObject.tag == "Shield") {
            SFX.SendMessage("Block", SendMessageOptions.DontRequireReceiver);
            if (Hit1.transform.parent.gameObject.tag == "Player") {
                if (frontAttack == true && !playerhit) {
                    player1.gameObject.SendMessage("knockleft", SendMessageOptions.DontRequireReceiver);
                    player1.SendMessage("shieldBreak", SendMessageOptions.DontRequireReceiver);
                }
                if (!frontAttack && !playerhit) {
                    player1.gameObject.SendMessage("knockright", SendMessageOptions.DontRequireReceiver);
                    player1.SendMessage("shieldBreak", SendMessageOptions.DontRequireReceiver);
                }
            }
            if (Hit1.transform.parent.gameObject.tag == "Player2") {
                if (frontAttack == true && !playerhit) {
                    player2.gameObject.SendMessage("knockleft", SendMessageOptions.DontRequireReceiver);
                    player2.SendMessage("shieldBreak", SendMessageOptions.DontRequireReceiver);
                }
                if (!frontAttack && !playerhit) {
                    player2.gameObject.SendMessage("knockright", SendMessageOptions.DontRequireReceiver);
                    player2.SendMessage("shieldBreak", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        // Set even when the ray hit something that is neither a player nor a shield, so any hit
        // blocks further hits for 0.1 seconds.
        playerhit = true;
        yield return new WaitForSeconds( 0.1f);
        playerhit = false;
}
		

}
