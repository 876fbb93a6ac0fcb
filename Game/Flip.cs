/*
 * Turns the hero left or right by mirroring its x scale from strong horizontal input, and at start
 * picks the animator controller for the selected hero. Shield reads facingRight.
 */
using UnityEngine;

[System.Serializable]
public class Flip : MonoBehaviour
{
    public bool facingRight;
    public bool paused;
    public RuntimeAnimatorController Hero1;
    public RuntimeAnimatorController Hero2;
    public RuntimeAnimatorController Hero3;
    private Animator animator;
    private float player1;

    public virtual void Start()
    {
        this.player1 = PlayerPrefs.GetFloat("player1");
        this.animator = (Animator)this.GetComponent(typeof(Animator));
        // Values other than 1, 2 or 3 keep whatever controller the Animator already had.
        if (this.player1 == 1)
        {
            this.animator.runtimeAnimatorController = this.Hero1;
        }

        if (this.player1 == 2)
        {
            this.animator.runtimeAnimatorController = this.Hero2;
        }

        if (this.player1 == 3)
        {
            this.animator.runtimeAnimatorController = this.Hero3;
        }

        this.facingRight = true;
    }

    public virtual void Update()
    {
        // Only input beyond ±0.9 turns the hero, and smaller tilts keep the last facing. Death or
        // pause freezes it.
        if (!(Input.GetAxis("Horizontal") >= -0.9f) && !this.animator.GetBool("Dead") && !this.paused)
        {
            this.transform.localScale = new Vector3(-0.8f, 0.8f, 0.8f);
            this.facingRight = false;
        }
        else if (!(Input.GetAxis("Horizontal") <= 0.9f) && !this.animator.GetBool("Dead") && !this.paused)
        {
            this.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            this.facingRight = true;
        }
    }

    public virtual void pause()
    {
        this.paused = true;
    }

    public virtual void resume()
    {
        this.paused = false;
    }
}
