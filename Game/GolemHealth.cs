/*
 * Keeps a golem's health, applies player hits with knockback, and runs its death. Update copies
 * each present hero's hit strengths from their attack components. The damage methods, reached by
 * messages such as BulletAlter's, subtract those copied values and record which player hit last.
 * When health reaches zero Update starts Death once, which uses the last hitter to hand out
 * experience and then disables the box colliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GolemHealth : MonoBehaviour
{

    public float health = 100;

    public Animator animator;
    public bool dead;
    /// <summary>
    /// A boss gets more health with two players instead of more experience, and on death every
    /// present hero gains experience.
    /// </summary>
    public bool boss;
    //players prefabs of damage dealt
    public float LightHit;
    public float StrongHit;
    public float PistolHit;

    public float LightHit2;
    public float StrongHit2;
    public float PistolHit2;

    public GameObject Hero;
    public GameObject Hero2;

    public float expAmount;
    public float knockDistance = 1; //knockback amount

    /// <summary>
    /// 1 or 2 after a hit; at 0, before any hit, knockback moves nothing and a minion gives no
    /// experience.
    /// </summary>
    float playerHit; //which player hit the golem
    float players;
    float firstPlayer;
    void Start()
    {
        animator = GetComponent(typeof(Animator)) as Animator;

        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
        //sorts out the prefs for games or single player
        if (players == 2 && !boss)
            expAmount = expAmount * 1.5f;
        // With two players a boss's health is multiplied by 1.5, so 100 becomes 150, while other
        // golems give 1.5 times the experience.
        if (players == 2 && boss)
            health = health * 1.5f;

    }
    void Update()
    {
        if (players == 2 || firstPlayer == 1)
        {
            // Stats are copied every frame, so a change to a hero's Attack values applies from the
            // next hit.
            Hero = GameObject.FindGameObjectWithTag("Player");
            Attack stats = Hero.GetComponent(typeof(Attack)) as Attack;

            LightHit = stats.LightHit;
            StrongHit = stats.StrongHit;
            PistolHit = stats.PistolHit;
        }
        if (players == 2 || firstPlayer == 2)
        {
            Hero2 = GameObject.FindGameObjectWithTag("Player2");
            Attack2 stats2 = Hero2.GetComponent(typeof(Attack2)) as Attack2;

            PlayerHeath2 playerHealth2 = Hero2.GetComponent(typeof(PlayerHeath2)) as PlayerHeath2;

            // Player two's values keep their last copy once that hero's health is not above zero.
            if (playerHealth2.health > 0)
            {
                LightHit2 = stats2.LightHit;
                StrongHit2 = stats2.StrongHit;
                PistolHit2 = stats2.PistolHit;
            }
        }


        //for boss this starts, for minions there are other methods to start it such as the spawner 
        if (health <= 0 && !dead)
        {
            // dead stops Update from starting Death again on later frames.
            dead = true;
            StartCoroutine(Death());
        }
    }

    /// <summary>
    /// Every damage method does nothing once "Death" is set; otherwise it records the hitter,
    /// pushes the golem away from that hero, and subtracts the copied stat rather than the amount
    /// passed in.
    /// </summary>
    public virtual void LightDamage(float amount)
    {
        if(!animator.GetBool("Death"))
        {
            playerHit = 1;
            knockback();
            health = health - LightHit;
        }
    }
    public virtual void StrongDamage(float amount)
    {
        if (!animator.GetBool("Death"))
        {
            playerHit = 1;
            knockback();
            health = health - StrongHit;
        }
    }
    public virtual void PistolDamage(float amount)
    {
        if (!animator.GetBool("Death"))
        {
            playerHit = 1;
            knockback();
            health = health - PistolHit;
        }
    }

    public virtual void LightDamage2(float amount)
    {
        if (!animator.GetBool("Death"))
        {
            playerHit = 2;
            knockback();
            health = health - LightHit2;
        }
    }
    public virtual void StrongDamage2(float amount)
    {
        if (!animator.GetBool("Death"))
        {
            playerHit = 2;
            knockback();
            health = health - StrongHit2;
        }
    }
    public virtual void PistolDamage2(float amount)
    {
        if (!animator.GetBool("Death"))
        {
            playerHit = 2;
            knockback();
            health = health - PistolHit2;
        }
    }

    /// <summary>
    /// Moves the golem along x by knockDistance away from the last hitter; at equal x it stays put.
    /// Example: golem at x 5, hero at 3, knockDistance 1 puts it at 6.
    /// </summary>
    public virtual void knockback()
    {
        if (playerHit == 1) //depending on which player, knocks opposite way
        {
            if (transform.position.x > Hero.transform.position.x)
            {
                float StepForward = transform.position.x + knockDistance;
                Vector3 NewPositionAction = transform.position;
                NewPositionAction.x = StepForward;
                transform.position = NewPositionAction;
            }
            if (transform.position.x < Hero.transform.position.x)
            {
                float StepForward = transform.position.x - knockDistance;
                Vector3 NewPositionAction = transform.position;
                NewPositionAction.x = StepForward;
                transform.position = NewPositionAction;

            }
        }

        if (playerHit == 2)
        {
            if (transform.position.x > Hero2.transform.position.x)
            {
                float StepForward = transform.position.x + knockDistance;
                Vector3 NewPositionAction = transform.position;
                NewPositionAction.x = StepForward;
                transform.position = NewPositionAction;
            }
            if (transform.position.x < Hero2.transform.position.x)
            {
                float StepForward = transform.position.x - knockDistance;
                Vector3 NewPositionAction = transform.position;
                NewPositionAction.x = StepForward;
                transform.position = NewPositionAction;

            }
        }

    }
    

    public virtual IEnumerator Death()
    {
        // Two pushes give a final knockback of twice knockDistance from the last hitter.
        knockback();
        knockback();

        animator.SetBool("Death", true);
        animator.SetBool("Anim", true);
        // With "Death" set, every damage method ignores later hits; the tag changes to "Dead".
        gameObject.tag = ("Dead");

        //wait a sec animation not playing for a second hit to work
        yield return new WaitForSeconds(.2f);

        animator.Play("DEATH");


        // A minion rewards only the player who hit it last; a boss rewards each hero present in
        // the game.
        if (playerHit == 1 && !boss)//gives experience
            Hero.SendMessage("gainExp", expAmount, SendMessageOptions.DontRequireReceiver);
        if (playerHit == 2 && !boss)
            Hero2.SendMessage("gainExp", expAmount, SendMessageOptions.DontRequireReceiver);


        if (boss)
        {
            if (players == 2 || firstPlayer == 1)
                Hero.SendMessage("gainExp", expAmount, SendMessageOptions.DontRequireReceiver);
            if (players == 2 || firstPlayer == 2)
                Hero2.SendMessage("gainExp", expAmount, SendMessageOptions.DontRequireReceiver);
        }
        // Turns off every BoxCollider on this object, so it no longer collides or triggers through
        // them.
        BoxCollider[] myColliders = gameObject.GetComponents<BoxCollider>(); //disabling all triggers

        foreach (BoxCollider collider in myColliders)
        {
            collider.enabled = false;
        }
    }
}
