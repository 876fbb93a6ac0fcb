/*
 * Tints the player's sprite each frame from three flags: a colour pulse while a strength or pistol
 * powerup runs, another pulse for 0.2 s after damage, and white otherwise. The coroutines only
 * flip the flags for a fixed time and Update turns them into colours; the powerup length is copied
 * once from Attack2 in Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ColorRenderer2 : MonoBehaviour {
	
	public Attack2 targetScript;
	public Color A = Color.magenta;
	public Color B = Color.blue;
	
	public Color C = Color.blue;
	public Color D = Color.blue;
	
	public Color E = Color.blue;
	public Color F = Color.blue;
	
	public Color White = Color.white;
	
	public float speed = 1.0f;
	public bool strength;
	public bool pistol;
	public bool hit;
	
	public float powerupTimer;
	
	public SpriteRenderer spriteRenderer;
	private Animator animator;
	
	public void Start () {
		
		animator = GetComponent(typeof(Animator)) as Animator;
		spriteRenderer = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		powerupTimer = targetScript.powerupTimer;
		
	}
	
	public void Update () {
		
		// PingPong goes 0→1→0 over 2/speed seconds. When both powerups are on, the pistol pulse is
		// assigned last and wins, and hit overrides both.
		if (strength == true && hit == false)
			spriteRenderer.color = Color.Lerp(A, B, Mathf.PingPong(Time.time*speed, 1));

		if (pistol == true && hit == false)
			spriteRenderer.color = Color.Lerp(C, D, Mathf.PingPong(Time.time*speed, 1));

		if (hit == true)
			spriteRenderer.color = Color.Lerp(E, F, Mathf.PingPong(Time.time*speed, 1));

		if (pistol == false && strength == false && hit == false)
			spriteRenderer.color = White;
	}

	public IEnumerator ApplyDamage() {
		
		if (!animator.GetBool ("Dead")) {
			hit = true;
			yield return new WaitForSeconds(.2f);
			hit = false;
		}
	}

	public IEnumerator StrengthPowerup() {
		
		strength = true;
		yield return new WaitForSeconds(powerupTimer);
		strength = false;
		spriteRenderer.color = White;
	}

	public IEnumerator PistolPowerup() {
		
		pistol = true;
		yield return new WaitForSeconds(powerupTimer);
		pistol = false;
		spriteRenderer.color = White;
	}
}
