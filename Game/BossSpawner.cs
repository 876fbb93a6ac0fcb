/*
 * Keeps this object at the camera's x and spawns an Aerial prefab every aerialTimer seconds and an
 * Enemy prefab every enemyTimer seconds. Each spawn coroutine clears its flag before waiting and
 * sets it again after spawning, so Update starts only one of each kind at a time.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BossSpawner : MonoBehaviour
{
	public float damage;
	public Transform Enemy;
	public Transform Aerial;
	public float xPosition1;
	public float xPosition2;
	public float zPosition1;
	public float zPosition2;
	public float yPosition = 0.8f;
	public float enemyDistance = 9;
	public float aerialTimer = 5;
	public float enemyTimer = 10;
	public bool aerialSpawn = true;
	public bool enemySpawn = true;
	public bool leftOnly;
	private GameObject MainCamera;
	
	public virtual void Start ()
	{
		this.MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	public virtual void Update ()
	{
		float x = this.MainCamera.transform.position.x;
		Vector3 position = this.transform.position;
		position.x = x;
		this.transform.position = position;
		if(this.aerialSpawn){
			this.StartCoroutine(this.cannonBall());
		}
		if(this.enemySpawn){
			this.StartCoroutine(this.enemySpawner());
		}
	}
	
	public virtual IEnumerator cannonBall ()
	{
		this.aerialSpawn = false;
		yield return new WaitForSeconds(this.aerialTimer);
		var v3 = this.transform.position;
		var trans = Quaternion.Euler(0, 0, 0);
		v3.y = this.yPosition;
		// The Aerial spawns at one of four spots formed by the two x and two z settings, each with
		// even chance; these x values are fixed, not camera-relative.
		if((UnityEngine.Random.value < 0.5f)){
			v3.x = this.xPosition1;
		}
		else {
			v3.x = this.xPosition2;
		}
		if((UnityEngine.Random.value < 0.5f)){
			v3.z = this.zPosition1;
		}
		else {
			v3.z = this.zPosition2;
		}
		Instantiate(this.Aerial, v3, trans);
		// The damage goes to whichever object FindGameObjectWithTag returns for the tag, found by
		// a scene search rather than taken from the Instantiate result.
		var cannon = GameObject.FindGameObjectWithTag("CannonBall");
		cannon.SendMessage("getDamage", this.damage, SendMessageOptions.DontRequireReceiver);
		this.aerialSpawn = true;
	}
	
	public virtual IEnumerator enemySpawner ()
	{
		this.enemySpawn = false;
		yield return new WaitForSeconds(this.enemyTimer);
		var v3 = this.transform.position;
		// Half the time the Enemy spawns enemyDistance to the left; otherwise it goes right unless
		// leftOnly forces left. With camera x 20 and distance 9, that gives 11 or 29.
		if((UnityEngine.Random.value < 0.5f)){
			v3.x = (v3.x - this.enemyDistance);
		}
		else if(this.leftOnly){
			v3.x = (v3.x - this.enemyDistance);
		}
		else {
			v3.x = (v3.x + this.enemyDistance);
		}
		Instantiate(this.Enemy, v3, this.transform.rotation);
		this.enemySpawn = true;
	}
}
