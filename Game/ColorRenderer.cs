/*
 * Tints the sprite by status: a pulsing blend while the strength powerup, the pistol powerup or a
 * recent hit is active, and white otherwise. The powerup and damage coroutines set the flags for a
 * fixed time, and Update paints from those flags each frame.
 */
using UnityEngine;

[System.Serializable]
public class ColorRenderer : MonoBehaviour
{
    public Color A;
    public Color B;
    public Color C;
    public Color D;
    public Color E;
    public Color F;
    public Color White;
    public float speed;
    public bool strength;
    public bool pistol;
    public bool hit;
    public float powerupTimer;
    public Attack targetScript;
    public SpriteRenderer spriteRenderer;
    private Animator animator;

    public ColorRenderer()
    {
        this.A = Color.magenta;
        this.B = Color.blue;
        this.C = Color.blue;
        this.D = Color.blue;
        this.E = Color.blue;
        this.F = Color.blue;
        this.White = Color.white;
        this.speed = 1;
    }

    public virtual void Start()
    {
        this.animator = (Animator)this.GetComponent(typeof(Animator));
        this.spriteRenderer = (SpriteRenderer)this.GetComponent(typeof(SpriteRenderer));
        // Copied once here, so later changes to the Attack timer do not change how long powerups
        // last.
        this.powerupTimer = this.targetScript.powerupTimer;
    }

    public virtual void Update()
    {
        if (this.strength == true && !this.hit)
        {
            // PingPong bounces from 0 to 1 and back. With speed 1, the blend factor at 1.5 s is
            // 0.5, and a full cycle lasts 2 s.
            this.spriteRenderer.color = Color.Lerp(this.A, this.B, Mathf.PingPong(Time.time * this.speed, 1));
        }

        if (this.pistol == true && !this.hit)
        {
            // Runs after the strength blend, so the pistol colours win when both powerups are on.
            this.spriteRenderer.color = Color.Lerp(this.C, this.D, Mathf.PingPong(Time.time * this.speed, 1));
        }

        if (this.hit == true)
        {
            this.spriteRenderer.color = Color.Lerp(this.E, this.F, Mathf.PingPong(Time.time * this.speed, 1));
        }

        if (!this.pistol && !this.strength && !this.hit)
        {
            this.spriteRenderer.color = this.White;
        }
    }

    public virtual System.Collections.IEnumerator ApplyDamage()
    {
        // A dead character is not flashed.
        if (!this.animator.GetBool("Dead"))
        {
            this.hit = true;
            yield return new WaitForSeconds(0.2f);
            this.hit = false;
        }
    }

    public virtual System.Collections.IEnumerator StrengthPowerup()
    {
        this.strength = true;
        yield return new WaitForSeconds(this.powerupTimer);
        this.strength = false;
        this.spriteRenderer.color = this.White;
    }

    public virtual System.Collections.IEnumerator PistolPowerup()
    {
        this.pistol = true;
        yield return new WaitForSeconds(this.powerupTimer);
        this.pistol = false;
        this.spriteRenderer.color = this.White;
    }
}
