/*
 * Drives a fighter's melee and pistol attacks from button input, sends damage messages to whatever
 * a forward raycast hits, and plays sounds through the object tagged SFX. Start computes damage
 * from the saved skills of the character stored in the player1 pref and from the level on the
 * Experience reference. Update starts at most one action per press, and every action sets the
 * animator's Attacking flag. A timed coroutine (quickWait, strongWait or PistolShot) later clears
 * that flag and restores canAttack, so Attacking is the lock that stops a second attack from
 * starting. FixedUpdate refills the pistol gauge, and the powerup coroutines change damage or
 * refill rate for a limited time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Attack : MonoBehaviour
{

    //warmup
    public bool canAttack = true;
    /// <summary>
    /// Seconds that quickWait (slash and jump slash) and strongWait (stab) keep attacks locked. The
    /// wait runs in scaled time, so a hit pause stretches it.
    /// </summary>
    public float fastWait = 1f;
    public float longWait = 2f;
    /// <summary>
    /// Ray length for slash and stab; the jump slash reaches 0.5 further.
    /// </summary>
    public float range = 1.5f;
    //damage variables
    public int LightHit = 20;
    /// <summary>
    /// Like LightHit above, these defaults are overwritten by Start, so inspector values only last
    /// until its 0.1 s wait ends.
    /// </summary>
    public int StrongHit = 30;
    public int PistolHit = 40;
    //powerup vars
    public float strengthPowerup = 30f;
    /// <summary>
    /// Seconds each powerup coroutine lasts, shared by pistolPowerup and attackPowerup.
    /// </summary>
    public float powerupTimer = 6f;
    /// <summary>
    /// The two values pistolPowerup swaps into shootreload.
    /// </summary>
    public float shootPowerup = 0.9f;
    public float shootDefault = 0.3f;
    /// <summary>
    /// Pistol gauge: firing needs 100 or more, PistolShot drops it to 0, and FixedUpdate adds
    /// shootreload each physics step. Example: at 0.3 a refill takes 334 steps, about 6.7 s at a
    /// 0.02 s fixed step; at 0.9 it takes 112 steps.
    /// </summary>
    public float shootbar = 100;
    public float shootreload = 0.3f;
    /// <summary>
    /// Multiplied by Time.fixedDeltaTime before AddForce, so the bullet's push also depends on the
    /// fixed step length.
    /// </summary>
    public float shootForce;
    public Transform bulletPrefab;
    public Transform myMuzzle;
    //reference scripts
    public Flip targetScript;
    public movement targetScript2;
    public Shield targetScript3;
    public Experience targetScript4;
    //combo
    public float keyPressTimer = 1f;
    /// <summary>
    /// Time of the last slash that hit an enemy; misses leave it unchanged.
    /// </summary>
    public float lastPress;
    /// <summary>
    /// Counts consecutive slash hits and stays between 0 and 2 between calls, because a third hit
    /// resets it to 0.
    /// </summary>
    public int combo;

    //private variables
    private Animator animator;
    private GameObject SFX;
    /// <summary>
    /// World-space facing direction, rebuilt each Update before any attack uses it.
    /// </summary>
    private Vector3 DirectionRay1;
    /// <summary>
    /// Set once the reload sound has played for the current full gauge. It starts true, so the full
    /// starting gauge makes no sound.
    /// </summary>
    private bool madeNoise = true;
    /// <summary>
    /// Number of attackPowerup coroutines still running.
    /// </summary>
    private int powerups;
    // Use this for initialization
    public virtual IEnumerator Start() {
        // attackPowerup reruns Start, so this musicPlaying write repeats each time a powerup ends.
        PlayerPrefs.SetFloat("musicPlaying",0);
        animator = (Animator)GetComponent(typeof(Animator));
        SFX = GameObject.FindGameObjectWithTag("SFX");
        // Skills and level are read only after this wait. When attackPowerup reruns Start, the
        // multiplied damage stays in place for these extra 0.1 s.
        yield return new WaitForSeconds (0.1f);
        //get skills
         int attackSkill = 0;
         int shootSkill = 0;
         int level = 0;
         int attackalg = 0;
        // Selects which character's saved skills to use; any value other than 1, 2 or 3 leaves
        // both skills at 0.
        int player1 = (int)PlayerPrefs.GetFloat("player1");
        if (player1 == 1)
        {
            attackSkill = (int)PlayerPrefs.GetFloat("attack1");
            shootSkill = (int)PlayerPrefs.GetFloat("shoot1");
        }
        if (player1 == 2)
        {
            attackSkill = (int)PlayerPrefs.GetFloat("attack2");
            shootSkill = (int)PlayerPrefs.GetFloat("shoot2");
        }
        level = (int)targetScript4.level;
         if (player1 == 3)
        {
            attackSkill = (int)PlayerPrefs.GetFloat("attack3");
            shootSkill = (int)PlayerPrefs.GetFloat("shoot3");
        }
        //set varius attacks
        if (level >= 7)
            attackalg = 4;
        // Tiers: levels 1–2 give 1, 3–4 give 2, 5–6 give 3, and 7 or above gives 4. Level 0 or
        // below keeps 0.
        if (level >= 5 && level < 7)
            attackalg = 3;
        if (level >= 3 && level < 5)
            attackalg = 2;
        if (level == 1 || level == 2)
            attackalg = 1;
        //light attack hit
        LightHit = level + attackSkill;
        //strong attack hit
        StrongHit = level + attackalg + attackSkill;
        // Example: level 5 with attack skill 2 and shoot skill 2 gives LightHit 7, StrongHit 5 + 3
        // + 2 = 10 and PistolHit 7.
        PistolHit = level + shootSkill;

    }

    public virtual void  Update (){
        //attacking when on shield cuts off the shield 
        bool running = targetScript2.running;
        // canAttack comes back only when the shield is down and no attack is in progress, so the
        // wait coroutines' lock is not released early.
        if (targetScript3.shieldOn == true)
            canAttack = false;
        if (!targetScript3.shieldOn && !animator.GetBool("Attacking"))
            canAttack = true;
        // facingRight is either false or true, so one direction is always set; TransformDirection
        // makes it follow the object's rotation.
        if (!targetScript.facingRight){
            DirectionRay1 = transform.TransformDirection(Vector3.left);
        }
        if (targetScript.facingRight == true){
            DirectionRay1 = transform.TransformDirection(Vector3.right);
        }
        // While running, both Slash and Stab go to the jump slash below instead.
        if (Input.GetButtonDown ("Slash") == true && canAttack && !animator.GetBool ("Attacking") && !running)
            QuickAttack ();
        // Each branch sets Attacking before the later checks run, so at most one attack starts per
        // frame even if several buttons are pressed.
        if (Input.GetButtonDown("Stab") == true && canAttack == true && !animator.GetBool("Attacking") && !running){
            animator.SetBool("Attacking", true);
            {
                // The animation is picked at random; damage and timing are the same for both.
                if (Random.value < 0.5f)
                    animator.Play("STAB");
                else
                    animator.Play("COMBO2");
            }
            RaycastHit hit1;
            Debug.DrawRay(transform.position, DirectionRay1 * range, Color.blue);
            if (Physics.Raycast(transform.position, DirectionRay1, out hit1, range))
            {//when raycast hits enemy
                // The stab hits an enemy with StrongHit and uses the shorter-delay pause, hitLag2.
                if (hit1.collider.gameObject.tag == "Enemy")
                {
                    hit1.collider.gameObject.SendMessage("HitDamage2", StrongHit, SendMessageOptions.DontRequireReceiver);
                    hit1.collider.gameObject.SendMessage("Flash", null, SendMessageOptions.DontRequireReceiver);
                    hit1.collider.gameObject.SendMessage("StrongDamage", StrongHit, SendMessageOptions.DontRequireReceiver);
                    SFX.SendMessage("Hit", null, SendMessageOptions.DontRequireReceiver);
                    StartCoroutine(hitLag2());
                }
                //when raycast hits barrel )turns out barrels are destroyed with light hit
                if (hit1.collider.gameObject.tag == "Barrel")
                    hit1.collider.gameObject.SendMessage("BarrelBreak", LightHit, SendMessageOptions.DontRequireReceiver);
            }
            else//when raycast doesnt hit anything
                SFX.SendMessage("Swing", null, SendMessageOptions.DontRequireReceiver);
            // The stab locks attacks for longWait, 2 s by default, whether it hit or missed.
            StartCoroutine(strongWait());
        }
        // && binds tighter than ||, so this reads as either button under the same three
        // conditions, each of which needs running.
        if (Input.GetButtonDown("Slash") == true && canAttack == true && !animator.GetBool("Attacking") && running == true || Input.GetButtonDown("Stab") == true && canAttack == true && !animator.GetBool("Attacking") && running == true){
            animator.SetBool("Attacking", true);
            {
                animator.Play("JUMPSLASH");
            }
            RaycastHit hit1;
            Debug.DrawRay(transform.position, DirectionRay1 * range, Color.blue);
            // The ray reaches range + 0.5, 2 by default, although the debug ray above draws only
            // range.
            if (Physics.Raycast(transform.position, DirectionRay1, out hit1, 0.5f + range))
            {//when raycast hits enemy
                if (hit1.collider.gameObject.tag == "Enemy")
                {
                    // The jump slash sends LightHit in both damage messages and does not count
                    // toward the combo.
                    hit1.collider.gameObject.SendMessage("HitDamage1", LightHit, SendMessageOptions.DontRequireReceiver);
                    hit1.collider.gameObject.SendMessage("Flash", null, SendMessageOptions.DontRequireReceiver);
                    hit1.collider.gameObject.SendMessage("StrongDamage", LightHit, SendMessageOptions.DontRequireReceiver);
                    SFX.SendMessage("Hit", null, SendMessageOptions.DontRequireReceiver);
                    StartCoroutine(hitLag());
                }
                //when raycast hits barrel )turns out barrels are destroyed with light hit
                if (hit1.collider.gameObject.tag == "Barrel")
                    hit1.collider.gameObject.SendMessage("BarrelBreak", LightHit, SendMessageOptions.DontRequireReceiver);
            }
            else//when raycast doesnt hit anything
                SFX.SendMessage("Swing", null, SendMessageOptions.DontRequireReceiver);
            StartCoroutine(quickWait());
            
        }
        // Fires only with a full gauge. shootbar is reset later in PistolShot, and Attacking
        // blocks a second shot in the meantime.
        if (Input.GetButtonDown ("Shoot") == true && canAttack == true && !animator.GetBool ("Attacking") && !(shootbar < 100))
        {
            animator.SetBool ("Attacking", true);
            {
                animator.Play ("SHOOT");
            }
            StartCoroutine(PistolShot());
        }
    }

    public virtual void  FixedUpdate (){
        //shooting cooldown flash + sound effect when flash appears
        if (!(shootbar >= 100))
        {
            // Clearing madeNoise while refilling arms the reload sound for the moment the gauge is
            // full again.
            madeNoise = false;
            shootbar += shootreload;


        }
        // Fires once per refill: PistolSound sets madeNoise, and it stays set until the gauge
        // drops again.
        if (!(shootbar < 100) && !madeNoise)
        {
            PistolSound();
        }
        
    }

    public virtual void  PistolSound (){
        //sound effect of shooting
        madeNoise = true;
        SFX.SendMessage("Reload", null, SendMessageOptions.DontRequireReceiver);
    }

    public virtual IEnumerator PistolShot (){
        // The bullet spawns 0.35 s after the press, and the attack lock lasts another 0.35 s after
        // that.
        yield return new WaitForSeconds (0.35f);

        //shoot pistol
        SFX.SendMessage("Shoot", null, SendMessageOptions.DontRequireReceiver);
        // Spawns one unit above the muzzle; IgnoreCollision keeps the bullet from striking this
        // fighter's own collider.
        Transform bullet = Instantiate(bulletPrefab, myMuzzle.transform.position + Vector3.up, Quaternion.identity);
        Physics.IgnoreCollision(bullet.GetComponent<Collider>(), GetComponent<Collider>());
        // facingRight is either false or true, so exactly one branch runs and shootbar always
        // drops to 0.
        if (!targetScript.facingRight)
        {
            bullet.GetComponent<Rigidbody>().AddForce(transform.right * -1 * shootForce * Time.fixedDeltaTime);
            shootbar = 0; 

        }
        if (targetScript.facingRight == true)
        {
            bullet.GetComponent<Rigidbody>().AddForce((transform.right) * shootForce * Time.fixedDeltaTime);
            shootbar = 0; 
        }
        canAttack = false;
        yield return new WaitForSeconds (0.35f);
        canAttack = true;
        animator.SetBool ("Attacking", false);
    }

    /// <summary>
    /// Slash: a raycast along the facing direction, where only slashes that hit an enemy advance
    /// the combo.
    /// </summary>
    public virtual void  QuickAttack (){
        // combo holds the hits so far, so COMBO plays on the press that can become the third hit.
        if (combo == 2)
        animator.Play ("COMBO");
        else
        animator.Play ("SLASH");
        animator.SetBool ("Attacking", true);
        RaycastHit hit;
        Debug.DrawRay (transform.position, DirectionRay1 * range, Color.blue);
        if (Physics.Raycast (transform.position, DirectionRay1,out hit, range))
        {//when raycast hits enemy
            if (hit.collider.gameObject.tag == "Enemy")
            {
                // Trace with keyPressTimer 1 and hits 0.5 s apart: combo goes 1, 2, 3, and at 3
                // the finisher messages go out and combo resets to 0. A gap of 1 s or more
                // restarts the count at 1. A gap of exactly 1 s passes both tests and also ends at
                // 1.
                if (Time.time - lastPress <= keyPressTimer || combo == 0)
                    combo++;
                if (Time.time - lastPress >= keyPressTimer)
                    combo = 1;
                lastPress = Time.time;
                if (combo == 3)
                {
                    combo = 0;
                    hit.collider.gameObject.SendMessage("StrongDamage", LightHit, SendMessageOptions.DontRequireReceiver);
                    hit.collider.gameObject.SendMessage("HitDamage2", LightHit, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    hit.collider.gameObject.SendMessage("LightDamage", LightHit, SendMessageOptions.DontRequireReceiver);
                    hit.collider.gameObject.SendMessage("HitDamage1", LightHit, SendMessageOptions.DontRequireReceiver);
                }
                hit.collider.gameObject.SendMessage("Flash", null, SendMessageOptions.DontRequireReceiver);
                SFX.SendMessage("Hit", null, SendMessageOptions.DontRequireReceiver);
                StartCoroutine(hitLag());
            }
            //when raycast hits barrel )turns out barrels are destroyed with light hit
            if (hit.collider.gameObject.tag == "Barrel")
            hit.collider.gameObject.SendMessage("BarrelBreak", LightHit, SendMessageOptions.DontRequireReceiver);

        }
        else//when raycast doesnt hit anything
        SFX.SendMessage("Swing", null, SendMessageOptions.DontRequireReceiver);
        // The slash locks attacks for fastWait whether it hit or missed.
        StartCoroutine(quickWait());
    }

    /// <summary>
    /// Holds canAttack false for fastWait seconds of scaled time, then reopens both canAttack and
    /// Attacking.
    /// </summary>
    public virtual IEnumerator quickWait (){
        canAttack = false;
        yield return new WaitForSeconds (fastWait);
        canAttack = true;
        animator.SetBool ("Attacking", false);
    }

    public virtual IEnumerator strongWait (){
        canAttack = false;
        yield return new WaitForSeconds (longWait);
        canAttack = true;
        animator.SetBool ("Attacking", false);
    }

    /// <summary>
    /// Hit pause: after 0.25 s, time runs at 0.0025 speed until 0.0001 s of scaled time passes.
    /// That is about 0.04 s of real time, rounded up to whole frames. Time.timeScale is global, so
    /// every scaled timer in the scene slows with it.
    /// </summary>
    public virtual IEnumerator hitLag (){
        yield return new WaitForSeconds (0.25f);
            Time.timeScale = 0.0025f;
            yield return new WaitForSeconds (0.0001f);
        Time.timeScale = 1;
    }
    /// <summary>
    /// The same pause with a 0.18 s delay, used by the stab.
    /// </summary>
    public virtual IEnumerator hitLag2 (){
        yield return new WaitForSeconds (0.18f);
            Time.timeScale = 0.0025f;
            yield return new WaitForSeconds (0.0001f);
        Time.timeScale = 1;
    }
    /// <summary>
    /// Raises the gauge refill rate for powerupTimer seconds, then sets shootDefault rather than
    /// the value that was in place before.
    /// </summary>
    public virtual IEnumerator pistolPowerup (){
        shootreload = shootPowerup;
        yield return new WaitForSeconds (powerupTimer);
        shootreload = shootDefault;
    }
    public virtual IEnumerator attackPowerup () {
        // Multiplies by strengthPowerup, 30 by default: a LightHit of 8 becomes 240. A second
        // powerup during the timer does not multiply again; it lasts until its own timer ends.
        if (powerups++ == 0)
        {
            LightHit = (int)(LightHit * strengthPowerup);
            StrongHit = (int)(StrongHit * strengthPowerup);
        }
        yield return new WaitForSeconds (powerupTimer);
        // When the last running powerup ends, Start recomputes LightHit and StrongHit from level
        // and skills, which undoes the multiplication.
        if (--powerups == 0)
            StartCoroutine(Start());
    }
}
