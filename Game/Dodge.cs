/*
 * Moves the character sideways with a CharacterController: a roll triggered from input, single
 * knockback shoves and scripted slides. The directions are fixed in Start. Rolls are stepped by
 * coroutines that call Move repeatedly with waits in between. The Animator's Attacking flag and a
 * separate cooldown coroutine stop a new roll from starting.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class Dodge : MonoBehaviour
{
    public float knockDistance;
    public float distance;
    public float timer;
    public Vector3 left;
    public Vector3 right;
    public bool canRoll;
    public CharacterController controller;
    public Animator animator;

    public Dodge()
    {
        this.canRoll = true;
    }

    public virtual void Start()
    {
        this.animator = (Animator)this.GetComponent(typeof(Animator));
        // Taken once from the transform's rotation. TransformDirection ignores scale, so the
        // negative x scale that Flip uses to face left does not swap these.
        this.left = this.transform.TransformDirection(Vector3.left);
        this.right = this.transform.TransformDirection(Vector3.right);
        this.controller = (CharacterController)this.GetComponent(typeof(CharacterController));
    }

    public virtual void Update()
    {
        // Needs Roll held and the stick pushed left past -0.01. Both checks test canRoll, which
        // the started coroutine's cooldown clears before StartCoroutine returns, so the right
        // check in the same frame fails.
        if (Input.GetButton("Roll") == true && !(Input.GetAxis("Horizontal") >= -0.01f) && !this.animator.GetBool("Attacking") && this.canRoll == true)
        {
            this.StartCoroutine(this.leftDodge());
        }

        // Mirror of the left case for stick values above 0.01. A centred stick starts no roll.
        if (Input.GetButton("Roll") == true && !(Input.GetAxis("Horizontal") <= 0.01f) && !this.animator.GetBool("Attacking") && this.canRoll == true)
        {
            this.StartCoroutine(this.rightDodge());
        }
    }

    /// <summary>
    /// A roll lasts 0.2 s, then six waits of timer, then 0.2 s, and moves 6 × distance in steps.
    /// For example, distance 0.5 and timer 0.05 give 3 units over 0.7 s. Attacking stays true
    /// throughout, which blocks new rolls.
    /// </summary>
    public virtual System.Collections.IEnumerator leftDodge()
    {
        this.StartCoroutine(this.cooldown());
        this.animator.SetBool("Attacking", true);
        this.animator.Play("ROLLF");
        // The first step comes 0.2 s after the roll animation is started.
        yield return new WaitForSeconds(0.2f);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        yield return new WaitForSeconds(0.2f);
        this.animator.SetBool("Attacking", false);
    }

    public virtual System.Collections.IEnumerator rightDodge()
    {
        // Started first so canRoll is already false when control returns to Update.
        this.StartCoroutine(this.cooldown());
        this.animator.SetBool("Attacking", true);
        this.animator.Play("ROLLF");
        yield return new WaitForSeconds(0.2f);
        this.controller.Move(this.right * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.right * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.right * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.right * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.right * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.right * this.distance);
        yield return new WaitForSeconds(this.timer);
        yield return new WaitForSeconds(0.2f);
        this.animator.SetBool("Attacking", false);
    }

    public virtual System.Collections.IEnumerator cooldown()
    {
        // The 0.7 s counts from the roll's start. If the roll runs longer, the Attacking flag, not
        // this, keeps blocking input.
        this.canRoll = false;
        yield return new WaitForSeconds(0.7f);
        this.canRoll = true;
    }

    public virtual void knockleft()
    {
        // One instant shove of knockDistance, with no wait or animation.
        this.controller.Move(this.left * this.knockDistance);
    }

    public virtual void knockright()
    {
        this.controller.Move(this.right * this.knockDistance);
    }

    /// <summary>
    /// Same six-step slide as a roll, but without animation, cooldown or the Attacking flag.
    /// </summary>
    public virtual System.Collections.IEnumerator shortleft()
    {
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
    }

    /// <summary>
    /// Twelve steps, twice the travel of shortleft: 12 × distance in total.
    /// </summary>
    public virtual System.Collections.IEnumerator farleft()
    {
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
        this.controller.Move(this.left * this.distance);
        yield return new WaitForSeconds(this.timer);
    }
}
