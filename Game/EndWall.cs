/*
 * Triggers a boss fight once, when a living player reaches this wall. Start reads the player setup
 * from PlayerPrefs and finds each hero in play by tag. Each Update copies `detected` from
 * `targetScript` and each hero's health, then checks three trigger branches. Every branch needs
 * `bossEnabled` false and `detected` false. The first branch to pass sets `bossEnabled`, starts
 * `bossSpawn` and sends "boss" to `camera1`.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EndWall : MonoBehaviour
{
    public bool delay = true;
    public GameObject camera1;
    public float distance = 7;
    public GameObject boss;
    public GameObject bossbar;

    /// <summary>
    /// Trigger range on x. The test is wall x minus player x &lt;= `closetowall`. With the wall at
    /// 50 and 1 here, a player at 49 or anywhere past the wall triggers it, and 48.5 does not.
    /// </summary>
    public float closetowall = 1;
    public bool bossEnabled = false;

	public float health1;
	public float health2;

	public bool player1alive;
	public bool player2alive;

	GameObject player1;
	GameObject player2;

	float players;
	float firstPlayer;

	public Camera1 targetScript;
	
	public bool detected;
	
	public virtual void  Start (){

		// Each hero is only looked up here when the same test used in Update will later read it.
		// With one player, only the hero that `firstPlayer` names is found.
		players = PlayerPrefs.GetFloat("players");
		firstPlayer = PlayerPrefs.GetFloat("firstPlayer");

		if (players == 2 || firstPlayer == 1)
			player1 = GameObject.FindGameObjectWithTag ("Player");
		if (players == 2 || firstPlayer == 2)
			player2 = GameObject.FindGameObjectWithTag ("Player2");
	}

	public virtual void  Update (){
		
		detected = targetScript.detected;
		
		
		if (players == 2 || firstPlayer == 1) {
			PlayerHeath script = player1.GetComponent (typeof(PlayerHeath)) as PlayerHeath;
			health1 = script.health;
			if (health1 <= 0)
				player1alive = false;
			if (health1 > 0)
				player1alive = true;
		}
		
		
		if (players == 2 || firstPlayer == 2) {
			PlayerHeath2 script = player2.GetComponent (typeof(PlayerHeath2)) as PlayerHeath2;
			health2 = script.health;
			if (health2 <= 0)
				player2alive = false;
			if (health2 > 0)
				player2alive = true;
		}


		// Binds as (one player, player 1) or (two players, player 2 dead), so a dead partner lets
		// the survivor trigger the boss alone.
		if (players == 1 && firstPlayer == 1 || players == 2 && player2alive == false)
		if (transform.position.x - player1.transform.position.x <= closetowall &&
			bossEnabled == false &&
            detected == false)
			{
            // Setting this first stops the other branches and later frames from spawning the boss
            // again.
            bossEnabled = true;
            StartCoroutine(bossSpawn());
			camera1.gameObject.SendMessage ("boss", null, SendMessageOptions.DontRequireReceiver);
			}

		if (players == 1 && firstPlayer == 2 || players == 2 && player1alive == false)
		if (transform.position.x - player2.transform.position.x <= closetowall &&
			bossEnabled == false &&
			detected == false)
			{
			bossEnabled = true;
			StartCoroutine(bossSpawn());
			camera1.gameObject.SendMessage ("boss", null, SendMessageOptions.DontRequireReceiver);
			}

		// With two players, both must be in range at once, alive or not.
		if (players == 2)
		if (transform.position.x - player1.transform.position.x <= closetowall)
		if (transform.position.x - player2.transform.position.x <= closetowall &&
			bossEnabled == false &&
			detected == false)
			{
			bossEnabled = true;
			StartCoroutine(bossSpawn());
			camera1.gameObject.SendMessage ("boss", null, SendMessageOptions.DontRequireReceiver);
			}
	}
	
	/// <summary>
	/// With `delay` set, boss and bar appear together after 5 seconds. Otherwise the boss appears
	/// now and `delayBar` shows the bar 2 seconds later.
	/// </summary>
	public virtual IEnumerator  bossSpawn (){
		
		  if (delay)
		  {
            yield return new WaitForSeconds(5);
			boss.SetActive (true);
            bossbar.SetActive(true);
	    }
	    else
	    {
            boss.SetActive (true);
		    StartCoroutine(delayBar());
            
	    }
	}

	public virtual IEnumerator  delayBar (){
		yield return new WaitForSeconds (2);
		bossbar.SetActive (true);
	}
}
