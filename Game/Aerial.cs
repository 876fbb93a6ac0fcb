/*
 * Animates a dropping object. It moves down until its z reaches zPos. It then rises at upSpeed
 * while its sprite fades and its shadow is hidden. Its hit box is active only while z is at or
 * below hitPos.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Aerial : MonoBehaviour {
	
	[Header("Shadow+Collider")]
	public GameObject hitBox;
	public GameObject shadow;

	[Header("Aerial Drop")]
	public float aerialDamage;
	public bool finalPos;
	public float speed;
	public float upSpeed;
	public float zPos;
	public float hitPos;
	[Header("Aerial Rise")]
	public float minimum = 1.0F;
	public float maximum = 0.0F;
	public float duration = 2.0F;
	private float startTime;
	private SpriteRenderer spriteRenderer;
	private GameObject player;
	// Use this for initialization
	void Start() {
		player = GameObject.FindGameObjectWithTag ("Player");
		spriteRenderer = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.z > zPos && finalPos == false)
		{
			transform.Translate(Vector3.down * Time.deltaTime * speed);
		}
		if (transform.position.z <= zPos)
		{
			// finalPos latches here and nothing resets it, so once z has reached zPos the downward
			// branch never runs again.
			finalPos = true;
		}
		if (finalPos == true)
		{
			transform.Translate(Vector3.up * Time.deltaTime * upSpeed);
			// t counts from Start, not from landing, and SmoothStep clamps it to 0..1. With the
			// defaults (1 to 0 over 2 s), alpha is 0.5 one second after spawning.
			float t = (Time.time - startTime) / duration;
			spriteRenderer.color = new Color(1, 1, 1, Mathf.SmoothStep(minimum, maximum, t)); 
			shadow.SetActive(false);
		}
		if (transform.position.z <= hitPos)
		{
			hitBox.SetActive(true);
			// This is started on every frame that z stays at or below hitPos. Each run destroys
			// the parent and this object 2 s later.
			StartCoroutine(Destroy());
		}
		else
		{
			hitBox.SetActive(false);
		}
	}

	public virtual IEnumerator Destroy ()
	{
		yield return new WaitForSeconds (2);
		Destroy(transform.parent.gameObject);
		Destroy(gameObject);
	}

	public virtual void getDamage (float damage)
	{ 
		aerialDamage = damage;
	}
}
