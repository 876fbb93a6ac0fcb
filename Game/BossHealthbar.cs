/*
 * Shows the Health component's current value as a Scrollbar size fraction of the value read 0.1
 * seconds after Start; for example, 30 of 120 gives size 0.25.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BossHealthbar : MonoBehaviour
{
	public float health;
	public float maxhealth;
	public Scrollbar Healthbar;
	public Health targetScript;
	
	public virtual void Start ()
	{
		this.StartCoroutine(this.maxiumhealth());
	}
	
	public virtual void Update ()
	{
		health = this.targetScript.health;
		this.Healthbar.size = (health / this.maxhealth);
	}
	
	public virtual IEnumerator maxiumhealth ()
	{
		yield return new WaitForSeconds(0.1f);
		this.maxhealth = this.targetScript.health;
	}
}
