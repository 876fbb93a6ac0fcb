/*
 * Drives a boss that walks between two points and attacks players with swings, ray checks and a
 * timed fire wall. Update moves it toward target1 or target2. Reaching target1 starts pos1wait,
 * which later switches to target2. Reaching target2 starts smashMove, which lights the fire wall,
 * plays a smash and sends the boss back to target1. When the BossScanner reports a player, Attack
 * runs a swing instead. Both attacks call raycast, which starts hitDetect for each ray that hits,
 * while the Animator bools "Anim" and "Death" and the canAttack flag keep one attack at a time and
 * hold the boss still during it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FireDemon : MonoBehaviour
{

    public GameObject fireWall;
    public GameObject idleBoss;

    public GameObject player1;
    public GameObject player2;
    public GameObject boss2;

    /// <summary>
    /// Seconds the boss rests at target1 and holds the smash at target2; Update lowers it as the
    /// linked golem's health falls.
    /// </summary>
    public float smashTime = 3.0f;
    public float speed;
    public float damage = 15;
    public float attackWait = 1;
    public float animWait;

    public bool frontAttack;
    public Animator animator;
    public float range = 1.5f;

    /// <summary>
    /// Copied each frame from the BossScanner; any value above zero starts a swing.
    /// </summary>
    public float playerView;

    public Vector3 right;
    public Vector3 left;

    public Transform target1;
    public Transform target2;
    public Transform boss;
    public BossScanner targetScript;
    public bool moving = true;

    bool facingRight;
    bool shieldOn;

    bool facingRight2;
    bool shieldOn2;

    /// <summary>
    /// 1 makes Update walk toward target1, 2 toward target2.
    /// </summary>
    int nextTarget = 1;

    float health;
    float maxhealth;

    Vector3 lastPos;
    Vector3 bossVel;

    /// <summary>
    /// Shared by raycast and hitDetect: each hitting ray writes it and starts hitDetect at once,
    /// which reads it before its first yield, so every hitDetect sees its own ray's hit.
    /// </summary>
    RaycastHit Hit1;
    Vector3 DirectionRay1;

    /// <summary>
    /// Set for 0.1 s by hitDetect; all five rays of one check run in the same frame, so only the
    /// first hitting ray deals damage or knockback.
    /// </summary>
    bool playerhit;
    /// <summary>
    /// False while an attack runs, so neither Attack nor smashMove can start another.
    /// </summary>
    bool canAttack = true;

    float players;
    float firstPlayer;

    GolemHealth targetScript4;

    GameObject SFX;
    
    void Start()
    {
        SFX = GameObject.FindGameObjectWithTag("SFX");     
        idleBoss.SetActive(false);
        animator = GetComponent(typeof(Animator)) as Animator;

        // With players at 2 both heroes are used; otherwise firstPlayer picks the one looked up,
        // and only that hero's shield is read in Update.
        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
        //sorts out the prefs for games or single player
        if(players == 2 || firstPlayer == 1)
        player1 = GameObject.FindGameObjectWithTag("Player");
        if(players == 2 || firstPlayer == 2)
        player2 = GameObject.FindGameObjectWithTag("Player2");


        // The golem's health at this moment becomes maxhealth, the base for the speed steps in
        // Update.
        targetScript4 = boss2.GetComponent(typeof(GolemHealth)) as GolemHealth;
        maxhealth = targetScript4.health;
    }

    void Update()
    {
        //sorts out the prefs for games or single player
        if (players == 2 || firstPlayer == 1)
        {
            // Shield state is copied each frame for hitDetect, which runs later inside coroutines.
            Shield shielding1 = player1.GetComponent(typeof(Shield)) as Shield;
            facingRight = shielding1.facingRight;
            shieldOn = shielding1.shieldOn;

        }
        if (players == 2 || firstPlayer == 2)
        {
            Shield2 shielding2 = player2.GetComponent(typeof(Shield2)) as Shield2;
            facingRight2 = shielding2.facingRight;
            shieldOn2 = shielding2.shieldOn;

        }

        //basicness
        playerView = targetScript.player;

        Vector3 deltaPos = boss.position - lastPos;
        lastPos = boss.position;
        bossVel = deltaPos / Time.deltaTime;


        frontAttack = true;

        // The boss's local left in world space; every ray in raycast points this way.
        DirectionRay1 = transform.TransformDirection(Vector3.left);

        // step is this frame's travel; movement is skipped while "Anim" or "Death" is set, so the
        // boss stands still during attacks.
        float step = speed * Time.deltaTime;


        //boss movement positions

        if (nextTarget == 1 && !animator.GetBool("Anim") && !animator.GetBool("Death"))
            transform.position = Vector3.MoveTowards(transform.position, target1.position, step);

        if (nextTarget == 2 && !animator.GetBool("Anim") && !animator.GetBool("Death"))
            transform.position = Vector3.MoveTowards(transform.position, target2.position, step);

        //golem position changes

        if (transform.position == target1.position)
            StartCoroutine(pos1wait());

        // pos1wait starts on each frame the boss sits on target1, and the first to finish sets
        // nextTarget to 2; at target2 smashMove starts once because it clears canAttack right
        // away.
        if (transform.position == target2.position && canAttack == true)
            StartCoroutine(smashMove());

        //faster based on healthlevel

        health = targetScript4.health;


        // The second check runs after the first, so below a third it overrides. Example: maxhealth
        // 90, health 40 gives speed 4 and smashTime 1.5; health 30 gives 4.5 and 1.
        if (maxhealth / 2 >= health) {
            speed = 4;
            smashTime = 1.5f;
        }

        if (maxhealth / 3 >= health) {
            speed = 4.5f;
            smashTime = 1f;
        }

        //attack based on target position 

        if (playerView > 0 && !animator.GetBool("Anim") && !animator.GetBool("Death") && canAttack == true)
        {
            // A swing starts only when no attack is running, since Attack clears canAttack.
            StartCoroutine(Attack());
        }

        //animation manipulation
        if (moving == true && !animator.GetBool("Death") && !animator.GetBool("Anim"))
        {
            // WALK is replayed each frame while moving; IDLE takes over once the boss sits exactly
            // on a target.
            animator.Play("WALK");
        }

        // Exact comparison works because Vector3.MoveTowards returns the target itself once it is
        // within one step.
        if (transform.position == target1.position || transform.position == target2.position)
            moving = false;
        else
            moving = true;

        if (!moving && !animator.GetBool("Anim") && !animator.GetBool("Death"))
        {
            animator.Play("IDLE");
        }
    }

    /// <summary>
    /// Timed from the smash start: the wall appears after 1 s, gets "Fade" smashTime + 1 s later,
    /// and is switched off 0.75 s after that; with smashTime 3 that is at 1, 5 and 5.75 s.
    /// </summary>
    public virtual IEnumerator fireEnable()
    {
        yield return new WaitForSeconds(1); //wait before attack initiation
        fireWall.SetActive(true); //spawn fire wall
        yield return new WaitForSeconds(smashTime + 1); //wait before fading out
        fireWall.SendMessage("Fade", SendMessageOptions.DontRequireReceiver); //fading out of fire
        yield return new WaitForSeconds(0.75f); //wait before despawning fire
        fireWall.SetActive(false);
    }

    /// <summary>
    /// After smashTime at target1, the boss is sent on to target2.
    /// </summary>
    public virtual IEnumerator pos1wait()
    {
        yield return new WaitForSeconds(smashTime);
        nextTarget = 2;
    }

    /// <summary>
    /// Smash cycle: ATTACK2 and "Anim" at once, the ray check after animWait, the Smash sound at 1
    /// s, RESET after 1 + smashTime s, then 0.45 s later the boss is freed and heads for target1;
    /// with smashTime 3 it is busy 4.45 s.
    /// </summary>
    public virtual IEnumerator smashMove()
    {
        canAttack = false;

        StartCoroutine(fireEnable()); //attack initiation fire ignition

        // Set before raycast starts so the smash check waits 0.8 s; the swing value 0.4 is
        // restored at the end.
        animWait = 0.8f; //hit timing

        if (!animator.GetBool("Death") && !animator.GetBool("Anim"))
        {

            animator.Play("ATTACK2");

            animator.SetBool("Anim", true);

            StartCoroutine(raycast());

            yield return new WaitForSeconds(1);

            SFX.SendMessage("Smash", SendMessageOptions.DontRequireReceiver);

            yield return new WaitForSeconds(smashTime);  //smash time delay

            if (!animator.GetBool("Death"))
            {
                animator.Play("RESET");

                yield return new WaitForSeconds(0.45f);  //smash delay before getting to next target

                // Clearing "Anim" lets Update move and animate the boss again.
                animator.SetBool("Anim", false);

                animWait = 0.4f;

                canAttack = true;

                nextTarget = 1;
            }
        }
    }

    /// <summary>
    /// A swing: ATTACK1 with "Anim" set, the ray check after animWait, the Swing sound, "Anim"
    /// cleared after 1 s, then attackWait more seconds before canAttack allows another; with
    /// attackWait 1 that is 2 s per swing.
    /// </summary>
    public virtual IEnumerator Attack()
    {
        canAttack = false;


        if (!animator.GetBool("Death") && !animator.GetBool("Anim"))
        {

            animator.Play("ATTACK1");

            animator.SetBool("Anim", true);

            StartCoroutine(raycast());

            SFX.SendMessage("Swing", SendMessageOptions.DontRequireReceiver);

            yield return new WaitForSeconds(1f);  //swing travel before animation stop

            animator.SetBool("Anim", false);

            yield return new WaitForSeconds(attackWait);  //wait between attacking
 
            canAttack = true;
        }
    }


    /// <summary>
    /// Casts five rays of length range along DirectionRay1, from the boss position and from points
    /// offset along world z by +0.6, -0.8, -1.2 and -1.6; each ray that hits starts hitDetect
    /// straight away.
    /// </summary>
    public virtual IEnumerator raycast()
    {

        yield return new WaitForSeconds(animWait); //wait until the swing animation is just at the hip, otherwise cannot see player or collide

        //so the raycast can see up and down as animation is a heavy downswing
        Vector3 rayPositionUp = transform.position + new Vector3(0, 0, 0.6f);
        Vector3 rayPositionDown = transform.position - new Vector3(0, 0, 0.8f);
        Vector3 rayPositionDown2 = transform.position - new Vector3(0, 0, 1.2f);
        Vector3 rayPositionDown3 = transform.position - new Vector3(0, 0, 1.6f);
        Vector3 rayPosition = transform.position;

        // Drawn only in the Scene view and changes nothing; three of the five rays are drawn.
        Debug.DrawRay(rayPosition, DirectionRay1 * range, Color.blue);

        Debug.DrawRay(rayPositionUp, DirectionRay1 * range, Color.blue);

        Debug.DrawRay(rayPositionDown, DirectionRay1 * range, Color.blue);



        // Bit 8 set and then inverted, so the rays hit every layer except layer 8.
        int layerMask = 1 << 8;
        layerMask = ~layerMask;


        if (Physics.Raycast(rayPositionUp, DirectionRay1, out Hit1, range, layerMask))
            StartCoroutine(hitDetect());

        if (Physics.Raycast(rayPositionDown, DirectionRay1, out Hit1, range, layerMask))
            StartCoroutine(hitDetect());

        if (Physics.Raycast(rayPositionDown2, DirectionRay1, out Hit1, range, layerMask))
            StartCoroutine(hitDetect());

        if (Physics.Raycast(rayPositionDown3, DirectionRay1, out Hit1, range, layerMask))
            StartCoroutine(hitDetect());

        if (Physics.Raycast(rayPosition, DirectionRay1, out Hit1, range, layerMask))
            StartCoroutine(hitDetect());

    }

    /// <summary>
    /// Acts on the Hit1 set by the ray that started it, then holds playerhit for 0.1 s so the other
    /// rays of the same frame do nothing more.
    /// </summary>
    public virtual IEnumerator hitDetect()
    {
        // With frontAttack true, the three frontAttack branches cover shield off, shield on facing
        // left and shield on facing right, and no two match together, so a hit on the player's own
        // collider deals damage exactly once.
        if (Hit1.collider.gameObject.tag == "Player")
        {

            if (!shieldOn && frontAttack == true && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);

            }
            if (frontAttack == true && !facingRight && shieldOn == true && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
            if (!frontAttack && facingRight == true && shieldOn == true && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
            if (frontAttack == true && shieldOn == true && facingRight == true && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
        }

        // Same rules for player two, read from that hero's own shield flags.
        if (Hit1.collider.gameObject.tag == "Player2")
        {
            if (!shieldOn2 && frontAttack == true && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);

            }
            if (frontAttack == true && !facingRight2 && shieldOn2 == true && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
            if (!frontAttack && facingRight2 == true && shieldOn2 == true && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
            if (frontAttack == true && shieldOn2 == true && facingRight2 == true && !playerhit)
            {
                Hit1.collider.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                Hit1.collider.gameObject.SendMessage("farleft", SendMessageOptions.DontRequireReceiver);
            }
        }

        // A Shield-tagged hit plays Block and sends a knockback and "shieldBreak" to the hero
        // named by the hit transform's parent tag; frontAttack picks knockleft over knockright.
        if (Hit1.collider.gameObject.tag == "Shield")
        {
            SFX.SendMessage("Block", SendMessageOptions.DontRequireReceiver);

            if (Hit1.transform.parent.gameObject.tag == "Player")
            {
                if (frontAttack == true && !playerhit)
                {
                    player1.gameObject.SendMessage("knockleft", SendMessageOptions.DontRequireReceiver);
                    player1.SendMessage("shieldBreak", SendMessageOptions.DontRequireReceiver);
                }

                if (!frontAttack && !playerhit)
                {
                    player1.gameObject.SendMessage("knockright", SendMessageOptions.DontRequireReceiver);
                    player1.SendMessage("shieldBreak", SendMessageOptions.DontRequireReceiver);
                }
            }

            if (Hit1.transform.parent.gameObject.tag == "Player2")
            {
                if (frontAttack == true && !playerhit)
                {
                    player2.gameObject.SendMessage("knockleft", SendMessageOptions.DontRequireReceiver);
                    player2.SendMessage("shieldBreak", SendMessageOptions.DontRequireReceiver);
                }

                if (!frontAttack && !playerhit)
                {
                    player2.gameObject.SendMessage("knockright", SendMessageOptions.DontRequireReceiver);
                    player2.SendMessage("shieldBreak", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        // Set after every hit, whatever was struck, shields included.
        playerhit = true;
        yield return new WaitForSeconds(0.1f);
        playerhit = false;
    }
}
