/*
 * Owns the hero's health. Maximum health is built from level and the saved defense skill, damage
 * arrives through ApplyDamage, and Update handles death, the low-health warning and the clamp to
 * the maximum. On death it saves experience, shows the death screen and loads the next scene. With
 * two players, it waits until the partner is down too.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class PlayerHeath : MonoBehaviour
{
    public float health;
    public float maxhealth;
    public GameObject lowHealth;
    public Experience targetScript;
    public GameObject youDied;
    private Animator animator;
    private float healthSkill;
    private float level;
    private float damage;
    private float players;
    private GameObject Hero2;
    private int player;
    private GameObject SFX;
    private bool restarting;

    public virtual System.Collections.IEnumerator Start()
    {
        this.SFX = GameObject.FindGameObjectWithTag("SFX");
        this.Hero2 = GameObject.FindGameObjectWithTag("Player2");
        this.players = PlayerPrefs.GetFloat("players");
        this.animator = (Animator)this.GetComponent(typeof(Animator));
        // Waits so the Experience component's Start has loaded level before it is read below.
        yield return new WaitForSeconds(0.1f);
        float healthalg = 0;
        this.player = (int)PlayerPrefs.GetFloat("player1");
        if (this.player == 1)
        {
            this.healthSkill = PlayerPrefs.GetFloat("defense1");
        }

        if (this.player == 2)
        {
            this.healthSkill = PlayerPrefs.GetFloat("defense2");
        }

        if (this.player == 3)
        {
            this.healthSkill = PlayerPrefs.GetFloat("defense3");
        }

        this.level = this.targetScript.level;
        healthalg = this.healthSkill * 2;
        // For example, level 2 with defense 3 gives 2·3 + 5 + 3·2 = 17.
        this.maxhealth = this.level * 3 + 5;
        this.maxhealth = this.maxhealth + healthalg;
        this.health = this.maxhealth;
    }

    public virtual void Update()
    {
        PlayerHeath2 partnerHealth = null;
        if (this.players == 2)
        {
            partnerHealth = (PlayerHeath2)Hero2.GetComponent(typeof(PlayerHeath2));
        }

        CharacterController characterController = (CharacterController)this.GetComponent(typeof(CharacterController));
        // Re-enabled every frame and switched off again below while dead, so the hero can move
        // again once health is above zero.
        characterController.enabled = true;
        if (!(this.health > 0))
        {
            this.animator.Play("DEATH");
            characterController.enabled = false;
            this.animator.SetBool("Attacking", true);
            this.animator.SetBool("Dead", true);
            // partnerHealth is only looked up when players is 2, so the restart waits until both
            // heroes are down.
            if (this.players == 2 && !(partnerHealth.health > 0))
            {
                // Started every frame while dead; only the first restart goes on.
                this.StartCoroutine(this.restart());
            }

            if (this.players == 1)
            {
                this.StartCoroutine(this.restart());
            }
        }

        if (!(this.health < this.maxhealth))
        {
            // Clamps overhealing, such as from healthPowerup, back to the maximum.
            this.health = this.maxhealth;
        }

        if (!(this.health <= 0))
        {
            // Warns at a quarter of the maximum or less while still alive. With maxhealth 20,
            // health 5 shows the warning and 6 hides it.
            if (!(this.maxhealth / 4 < this.health))
            {
                this.lowHealth.SetActive(true);
            }
            else
            {
                this.lowHealth.SetActive(false);
            }
        }
        else
        {
            this.lowHealth.SetActive(false);
        }
    }

    public virtual void healthPowerup()
    {
        if (this.players == 1)
        {
            // A single player heals half the maximum, which Update then clamps. With two players,
            // health is refilled fully.
            this.health = this.health + this.maxhealth / 2;
        }
        else
        {
            this.health = this.maxhealth;
        }
    }

    public virtual System.Collections.IEnumerator ApplyDamage(float damage)
    {
        if (!this.animator.GetBool("Dead"))
        {
            this.SFX.SendMessage("Hit", null, SendMessageOptions.DontRequireReceiver);
            this.animator.SetBool("Flinch", true);
            this.animator.Play("DAMAGE");
            // Damage is subtracted without a floor, and Update reacts to the result on the next
            // frame.
            this.health = this.health - damage;
            yield return new WaitForSeconds(0.1f);
            this.animator.SetBool("Flinch", false);
        }
    }

    public virtual System.Collections.IEnumerator restart()
    {
        if (this.restarting)
        {
            yield break;
        }

        this.restarting = true;
        // Calls saveExp on this object's components before the saved skill points are read below.
        this.gameObject.SendMessage("saveExp", null, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.5f);
        this.youDied.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        float skillPoints = 0;
        if (this.player == 1)
        {
            skillPoints = PlayerPrefs.GetFloat("skillPoints1");
        }

        if (this.player == 2)
        {
            skillPoints = PlayerPrefs.GetFloat("skillPoints2");
        }

        if (this.player == 3)
        {
            skillPoints = PlayerPrefs.GetFloat("skillPoints3");
        }

        // With one player, positive points open Upgrade and exactly zero opens LevelSelect. With
        // two players, only positive points change the scene.
        if (this.players == 1)
        {
            if (!(skillPoints <= 0))
            {
                SceneManager.LoadScene("Upgrade");
            }

            if (skillPoints == 0)
            {
                SceneManager.LoadScene("LevelSelect");
            }
        }

        if (this.players == 2 && !(skillPoints <= 0))
        {
            SceneManager.LoadScene("Upgrade");
        }
    }
}
