/*
 * Drives a boss that patrols four waypoints, swings at players reported by its BossScanner, and
 * resolves each swing with three raycasts. Each frame Update reads the active players' shield
 * state and derives the boss's horizontal velocity to pick the swing direction. It then moves
 * along the waypoint route and starts Attack when allowed. Attack plays a swing and starts
 * raycast, which waits animWait before casting; every ray that hits starts hitDetect, which
 * chooses damage, knockback or a shield break. The Animator bools Anim and Death act as a shared
 * lock: while either is true the boss neither walks nor starts an attack.
 */
using UnityEngine;
using System.Collections;

public class AztekGod : MonoBehaviour
{
    public GameObject player1;
    public GameObject player2;
    public float speed;
    public float damage;
    /// <summary>
    /// Seconds that Anim stays true after a swing starts. A further 0.5 s passes before canAttack
    /// is set again.
    /// </summary>
    public float attackWait = 1;
    /// <summary>
    /// Delay from the start of a swing to the raycasts, so hits land partway through the animation.
    /// </summary>
    public float animWait;
    public bool frontAttack;
    public Animator animator;
    /// <summary>
    /// Length of each of the three attack rays.
    /// </summary>
    public float range = 2;
    /// <summary>
    /// Copied from targetScript.player every frame; any value above zero triggers an attack.
    /// </summary>
    public float playerView;
    /// <summary>
    /// Scale vectors applied on arriving at a waypoint to flip the sprite.
    /// </summary>
    public Vector3 right;
    public Vector3 left;
    public Transform target1;
    public Transform target2;
    public Transform target3;
    public Transform target4;
    /// <summary>
    /// Waypoint the boss is heading to, 1 to 4.
    /// </summary>
    public int nextTarget = 1;
    /// <summary>
    /// Transform whose frame-to-frame motion sets the swing direction.
    /// </summary>
    public Transform boss;
    public BossScanner targetScript;
    bool attacking;
    bool facingRight;
    bool shieldOn;
    bool facingRight2;
    bool shieldOn2;
    Vector3 lastPos;
    Vector3 bossVel;
    /// <summary>
    /// Written by raycast and read by hitDetect; each hitting ray overwrites it just before its
    /// hitDetect starts.
    /// </summary>
    RaycastHit Hit1;
    Vector3 DirectionRay1;
    /// <summary>
    /// Set for 0.1 s after a hit so the other rays of the same swing do nothing.
    /// </summary>
    bool playerhit;
    bool canAttack = true;
    float players;
    float firstPlayer;
    GameObject SFX;
    

    // Use this for initialization
    void Start()
    {
		this.SFX = GameObject.FindGameObjectWithTag("SFX");
        animator = GetComponent(typeof(Animator)) as Animator;
        // Both values are read as floats. With players 2 both players are looked up; otherwise
        // firstPlayer 1 or 2 chooses the single one.
        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
        if (players == 2 || firstPlayer == 1)
            player1 = GameObject.FindGameObjectWithTag("Player");

		if (players == 2 || firstPlayer == 2)
			player2 = GameObject.FindGameObjectWithTag("Player2");
    }
    void Update()
    {
        if (players == 2 || firstPlayer == 1)
        {
            // Uses the same condition as Start, so only players looked up there are read. The
            // component is fetched again every frame.
            Shield shield1 = player1.GetComponent(typeof(Shield)) as Shield;
            facingRight = shield1.facingRight;
            shieldOn = shield1.shieldOn;
        }

		if (players == 2 || firstPlayer == 2)
		{
			Shield2 shield2 = player2.GetComponent(typeof(Shield2)) as Shield2;
			facingRight2 = shield2.facingRight;
			shieldOn2 = shield2.shieldOn;
		}

        playerView = targetScript.player;

        // On the first frame lastPos is Vector3.zero, so the delta is the whole position. For
        // example, x going from 3.0 to 2.9 over 0.02 s gives bossVel.x = -5, so frontAttack is
        // true and rays point left. Zero velocity leaves both the direction and frontAttack as
        // they were.
        Vector3 posDelta = boss.position - lastPos;
        lastPos = boss.position;
        bossVel = posDelta / Time.deltaTime;

        if (bossVel.x > 0)
        {
            frontAttack = false;
            DirectionRay1 = transform.TransformDirection(Vector3.right);
        }
        if (bossVel.x < 0)
        {
            frontAttack = true;
            DirectionRay1 = transform.TransformDirection(Vector3.left);
        }

        float step = speed * Time.deltaTime;

        //waypoint scripting

        //>>1 & 2
        if (nextTarget == 1 && animator.GetBool("Anim") == false && animator.GetBool("Death") == false)
            transform.position = Vector3.MoveTowards(transform.position, target1.position, step);

        if (nextTarget == 2 && animator.GetBool("Anim") == false && animator.GetBool("Death") == false)
            transform.position = Vector3.MoveTowards(transform.position, target2.position, step);

        //>>2 & 3
        if (nextTarget == 3 && animator.GetBool("Anim") == false && animator.GetBool("Death") == false)
            transform.position = Vector3.MoveTowards(transform.position, target3.position, step);

        if (nextTarget == 4 && animator.GetBool("Anim") == false && animator.GetBool("Death") == false)
            transform.position = Vector3.MoveTowards(transform.position, target4.position, step);

        //1 & 2
        if (transform.position == target1.position)
        {
            transform.localScale = left;
            nextTarget = 2;
        }

        //2 & 3
        if (transform.position == target2.position)
        {
            transform.localScale = right;
            nextTarget = 3;
        }

        //3 & 4
        if (transform.position == target3.position)
        {
            transform.localScale = right;
            // The route runs 1, 2, 3, then goes to 4 or 1 with even odds. From 4 it goes to 2 or 1
            // with even odds.
            if (Random.value < 0.5)
                nextTarget = 4;
            else
                nextTarget = 1;
        }

        if (transform.position == target4.position)
        {
            transform.localScale = left;
            if (Random.value < 0.5)
                nextTarget = 2;
            else
                nextTarget = 1;
        }

        //if the player is within view, attack
        if (playerView > 0 && animator.GetBool("Anim") == false && canAttack == true)
            StartCoroutine(Attack());

        //Reset to normal sprite
        if (animator.GetBool("Death") == false && animator.GetBool("Anim") == false)
            animator.Play("WALK");
        
    }
    /// <summary>
    /// Timeline with attackWait 1: Anim is set at 0 s, cleared at 1 s, and attacks are allowed
    /// again at 1.5 s. While attacking is true the damage handlers do not play DAMAGE.
    /// </summary>
    public virtual IEnumerator Attack ()
    {
        attacking = true;
        canAttack = false;
        if (animator.GetBool("Death") == false && animator.GetBool("Anim") == false)
        {

            // Either swing is chosen with even odds; both use the same rays and damage.
            if (Random.value < 0.5)
            {
                animator.Play("ATTACK1");
                animator.SetBool("Anim", true);
            }
            else
            {
                animator.Play("ATTACK2");
                animator.SetBool("Anim", true);
            }
            // raycast runs on its own timer while this coroutine waits, so its rays fire animWait
            // seconds into the swing.
            StartCoroutine(raycast());
            this.SFX.SendMessage("Swing", null, SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(attackWait);
            animator.SetBool("Anim", false);
            yield return new WaitForSeconds(0.5f);
            canAttack = true;
            attacking = false;
        }
    }
    public virtual IEnumerator raycast()
    {
        yield return new WaitForSeconds(animWait);

        // Three parallel rays are cast, offset along z by +0.6, 0 and -0.8, all along
        // DirectionRay1 up to range.
        Vector3 rayPositionUp = transform.position + new Vector3(0, 0, 0.6f);
        Vector3 rayPositionDown = transform.position - new Vector3(0, 0, 0.8f);
        Vector3 rayPosition = transform.position;

        // Debug rays appear only in the Scene view and do not affect hits.
        Debug.DrawRay(rayPosition, DirectionRay1 * range, Color.blue);

        Debug.DrawRay(rayPositionUp, DirectionRay1 * range, Color.blue);

        Debug.DrawRay(rayPositionDown, DirectionRay1 * range, Color.blue);
        
        // StartCoroutine runs hitDetect right away up to its first yield, so it reads the Hit1
        // just written. The first hit sets playerhit, so later rays in this call cause no damage
        // or knockback.
        if (Physics.Raycast(rayPositionUp, DirectionRay1, out Hit1, range))
            StartCoroutine(hitDetect());

        if (Physics.Raycast(rayPositionDown, DirectionRay1, out Hit1, range))
            StartCoroutine(hitDetect());

        if (Physics.Raycast(rayPosition, DirectionRay1, out Hit1, range))
            StartCoroutine(hitDetect());
    }
    public virtual IEnumerator hitDetect()
    {
        // Exactly one of the following six cases applies. With no shield, or a shield facing away
        // from the boss, the player takes damage and is knocked the way the boss is moving. With a
        // shield facing the boss the player gets knockback, shieldBreak and the Block sound, but
        // no damage.
        if (Hit1.collider.gameObject.tag == "Player")
        {
            if (shieldOn == false && frontAttack == true && playerhit == false)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
            }
            if (shieldOn == false && frontAttack == false && playerhit == false)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
            }
            // frontAttack true means the boss is moving left, so a shield blocks only when
            // facingRight is true. When frontAttack is false, a shield blocks only when
            // facingRight is false.
            if (frontAttack == true && facingRight == false && shieldOn == true && playerhit == false)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
            }
            if (frontAttack == false && facingRight == true && shieldOn == true && playerhit == false)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
            }
            if (frontAttack == true && shieldOn == true && facingRight == true && playerhit == false)
            {
                Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
                // shieldBreak goes to the stored player1 object, not to the collider that was hit.
                player1.SendMessage("shieldBreak", null, SendMessageOptions.DontRequireReceiver);
				this.SFX.SendMessage("Block", null, SendMessageOptions.DontRequireReceiver);
            }
            if (frontAttack == false && shieldOn == true && facingRight == false && playerhit == false)
            {
                Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
                player1.SendMessage("shieldBreak", null, SendMessageOptions.DontRequireReceiver);
				this.SFX.SendMessage("Block", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        // Same cases for the second player, using the state read from Shield2.
        if (Hit1.collider.gameObject.tag == "Player2")
        {
            if (shieldOn2 == false && frontAttack == true && playerhit == false)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
            }
            if (shieldOn2 == false && frontAttack == false && playerhit == false)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
            }
            if (frontAttack == true && facingRight2 == false && shieldOn2 == true && playerhit == false)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
            }
            if (frontAttack == false && facingRight2 == true && shieldOn2 == true && playerhit == false)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
            }
            if (frontAttack == true && shieldOn2 == true && facingRight2 == true && playerhit == false)
            {
                Hit1.collider.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
                player2.SendMessage("shieldBreak", null, SendMessageOptions.DontRequireReceiver);
				this.SFX.SendMessage("Block", null, SendMessageOptions.DontRequireReceiver);
            }
            if (frontAttack == false && shieldOn2 == true && facingRight2 == false && playerhit == false)
            {
                Hit1.collider.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
                player2.SendMessage("shieldBreak", null, SendMessageOptions.DontRequireReceiver);
				this.SFX.SendMessage("Block", null, SendMessageOptions.DontRequireReceiver);
            }
        }
        
        // Hitting a shield collider directly plays Block even when playerhit is set. The parent's
        // tag picks the player, who gets knockback and shieldBreak without damage and without a
        // facing check.
        if (Hit1.collider.gameObject.tag == "Shield")
        {
			this.SFX.SendMessage("Block", null, SendMessageOptions.DontRequireReceiver);
            if (Hit1.transform.parent.gameObject.tag == "Player")
            {
                if (frontAttack == true && playerhit == false)
                {
                    player1.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
                    player1.SendMessage("shieldBreak", null, SendMessageOptions.DontRequireReceiver);
                }
                if (frontAttack == false && playerhit == false)
                {
                    player1.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
                    player1.SendMessage("shieldBreak", null, SendMessageOptions.DontRequireReceiver);
                }
            }

            if (Hit1.transform.parent.gameObject.tag == "Player2")
            {
                if (frontAttack == true && playerhit == false)
                {
                    player2.gameObject.SendMessage("knockleft", null, SendMessageOptions.DontRequireReceiver);
                    player2.SendMessage("shieldBreak", null, SendMessageOptions.DontRequireReceiver);
                }
                if (frontAttack == false && playerhit == false)
                {
                    player2.gameObject.SendMessage("knockright", null, SendMessageOptions.DontRequireReceiver);
                    player2.SendMessage("shieldBreak", null, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        // Opens the 0.1 s window that makes the other rays of this swing ignored.
        playerhit = true;
        yield return new WaitForSeconds(0.1f);
        playerhit = false;

    }
    /// <summary>
    /// All six damage handlers only play DAMAGE, and only when the boss is neither attacking nor
    /// dead; no health is tracked in this class.
    /// </summary>
    public virtual void LightDamage()
    {
        if (attacking == false && animator.GetBool("Death") == false)
            animator.Play("DAMAGE");
    }

    public virtual void LightDamage2()
    {
        if (attacking == false && animator.GetBool("Death") == false)
            animator.Play("DAMAGE");
    }

    public virtual void StrongDamage()
    {
        if (attacking == false && animator.GetBool("Death") == false)
            animator.Play("DAMAGE");
    }

    public virtual void StrongDamage2()
    {
        if (attacking == false && animator.GetBool("Death") == false)
            animator.Play("DAMAGE");
    }

    public virtual void PistolDamage()
    {
        if (attacking == false && animator.GetBool("Death") == false)
            animator.Play("DAMAGE");
    }

    public virtual void PistolDamage2()
    {
        if (attacking == false && animator.GetBool("Death") == false)
            animator.Play("DAMAGE");
    }
}
