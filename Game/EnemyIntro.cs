using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyIntro : MonoBehaviour
{
	//This script activates the enemy info screen for a boss at a previously decided position//

	//Variables//

	//Current Level//
	public float currentLevel;//current lvl//

	//fetch PP//
	private float enemyIntro;//Enemy Info Screen//
	private float levelsUnlocked;//levels unlocked//

	//fetch Player//
	public GameObject Hero;//player 1//
	public GameObject Hero2;//player 2//

	//Set the invisible Black Screen//
	public GameObject blackCircle;//intro screen//

	//Distance//
	public float distance;//collider//

	//delay after the screen shows before any key can dismiss it//
	public float time;
	//validation//
	public bool enabled1;
	public bool waited;

	//Get Current Status of Pause function//
	public bool paused;

	//fetch Players//
	private float players;
	private float firstPlayer;

	public Pause targetScript;
	public void Start ()
	{
		//Fetch Playerprefs//
		enemyIntro = PlayerPrefs.GetFloat ("EI");
		levelsUnlocked = PlayerPrefs.GetFloat ("levelsUnlocked");
		players = PlayerPrefs.GetFloat ("players");
		firstPlayer = PlayerPrefs.GetFloat ("firstPlayer");

		//Find Player
		if (players == 2 || firstPlayer == 1)
			Hero = GameObject.FindGameObjectWithTag ("Player");
		if (players == 2 || firstPlayer == 2)
			Hero2 = GameObject.FindGameObjectWithTag ("Player2");
	}

	public void Update ()
	{

		//fetch if enemy info screen have been activated
		if (enemyIntro < currentLevel) {
			//update pause state
			paused = targetScript.paused;

			//If player 1 has reached a certain distance pause the game and set Black screen to true//
			if (players == 2 || firstPlayer == 1)
				if (transform.position.x - Hero.transform.position.x <= distance)
					if (enabled1 == false) {
						// Near-zero rather than zero so that the scaled WaitForSeconds in wait()
						// can still finish while play is frozen.
						Time.timeScale = 0.0000001f;
						Hero.SendMessage ("pause", null, SendMessageOptions.DontRequireReceiver);
						if (players == 2)
							Hero2.SendMessage ("pause", null, SendMessageOptions.DontRequireReceiver);

						// enabled1 makes the intro fire once, for whichever player reaches the
						// distance first.
						enabled1 = true;
						blackCircle.SetActive (true);
						PlayerPrefs.SetFloat ("EI", levelsUnlocked);
						StartCoroutine (wait ());
					}

			//If player 2 has reached a certain distance pause the game and set Black screen to true//
			if (players == 2 || firstPlayer == 2)
				if (transform.position.x - Hero2.transform.position.x <= distance)
					if (enabled1 == false) {
						Time.timeScale = 0.0000001f;
						Hero2.SendMessage ("pause", null, SendMessageOptions.DontRequireReceiver);
						if (players == 2)
							Hero.SendMessage ("pause", null, SendMessageOptions.DontRequireReceiver);

						enabled1 = true;
						blackCircle.SetActive (true);
						PlayerPrefs.SetFloat ("EI", levelsUnlocked);
						StartCoroutine (wait ());
					}

			//If the circle has been enabled and the timer has ran out and not paused, press any button to unpause the scene//
			if ((Input.anyKey && enabled1 == true && waited == true && paused == false) || (Input.GetButton ("Roll2") && enabled1 == true && waited == true && paused == false)) {
				if (players == 2 || firstPlayer == 1)
					Hero.SendMessage ("resume", null, SendMessageOptions.DontRequireReceiver);
				if (players == 2 || firstPlayer == 2)
					Hero2.SendMessage ("resume", null, SendMessageOptions.DontRequireReceiver);

				Time.timeScale = 1;
				blackCircle.SetActive (false);
			}
		}
	}

	//After a certain period of time has passed, activate the press any button function to skip the screen//
	public IEnumerator wait ()
	{
		// Scaling by the current timeScale turns the delay into real seconds. For example, time 2
		// at timeScale 0.0000001 waits 0.0000002 scaled seconds, which is 2 real seconds.
		yield return new WaitForSeconds (time * Time.timeScale);
		waited = true;
	}
}
