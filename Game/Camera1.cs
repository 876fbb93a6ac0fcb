/*
 * Scrolls the camera right behind one or two heroes and holds it still while enough enemies are
 * near. Start finds the heroes chosen in PlayerPrefs by tag; each Update refreshes their speeds
 * and alive flags, moves toward a hero that allows it, then rescans for enemies to set or clear
 * detected. boss() switches to a fixed scroll that ends at bossX.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Camera1 : MonoBehaviour {
	public bool detected;
	public bool playerRight;
	public float cameraSpeed = 1;
	public float bossX = 108.4391f;
	float players;
	float firstPlayer;
	float speed1;
	float speed2; 
	public GameObject Hero1;
	public GameObject Hero2;
	public GameObject player;
	public bool player1alive;
	public bool player2alive;
	public object hitColliders;
	public Vector3 center;
	public float enemies;
	public float radius = 10;
	public int wallAmount = 3;
	public int wallBreak = 1;
	public bool bossEnabled;

	void Start() {
		// GetFloat returns 0 for a missing key, so with neither key set no hero is looked up and
		// both per-hero blocks in Update are skipped.
		players = PlayerPrefs.GetFloat("players");
		firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
		if (players == 2 || firstPlayer == 1)
			Hero1 = GameObject.FindGameObjectWithTag("Player");
		if (players == 2 || firstPlayer == 2)
			Hero2 = GameObject.FindGameObjectWithTag("Player2");
		player = (players == 2 || firstPlayer == 1) ? Hero1 : Hero2;
	}

	void Update() {
		if (players == 2 || firstPlayer == 1) {
			PlayerHeath hpscript = Hero1.GetComponent (typeof(PlayerHeath)) as PlayerHeath;
			movement movScript = Hero1.GetComponent (typeof(movement)) as movement;
			speed1 = movScript.speed;
			// Health at or below zero counts as dead. In single-player the absent hero's flag
			// keeps its default false, so only the one-alive branches below can move the camera.
			if (hpscript.health <= 0)
				player1alive = false;
			else
				player1alive = true;
		}

		if (players == 2 || firstPlayer == 2) {
			PlayerHeath2 hp2script = Hero2.GetComponent (typeof(PlayerHeath2)) as PlayerHeath2;
			movement2 mov2Script = Hero2.GetComponent (typeof(movement2)) as movement2;
			speed2 = mov2Script.speed;
			if (hp2script.health <= 0)
				player2alive = false;
			else
				player2alive = true;
		}

		// With both alive the camera moves only if the trailing player is within 2 units behind
		// and the leading one within 6 ahead, keeping both in view, and at most once a frame.
		if (!bossEnabled && !detected) {
			if(player2alive == false && player1alive == true) {
				// Follows only while the hero is level with or right of the camera, so the view
				// never scrolls back left.
				if(transform.position.x - Hero1.transform.position.x <= 0) {
					cameraSpeed = speed1;
					player = Hero1;
					cameraMove ();
				}
			}

			if(player1alive == false && player2alive == true) {
				if(transform.position.x - Hero2.transform.position.x <= 0) {
					cameraSpeed = speed2;
					player = Hero2;
					cameraMove ();
				}
			}

			if (player1alive == true && player2alive == true && bossEnabled == false) {
				bool moved = false;
				if (transform.position.x - Hero1.transform.position.x >= -2) {
					if (transform.position.x - Hero2.transform.position.x <= 6) {
						cameraSpeed = speed1;
						player = Hero1;
						cameraMove ();
						moved = true;
					}
				}
				if (!moved && transform.position.x - Hero2.transform.position.x >= -2) {
					if (transform.position.x - Hero1.transform.position.x <= 6) {
						cameraSpeed = speed2;
						player = Hero2;
						cameraMove ();
					}
				}
			}
		}

		if (bossEnabled) {
			if (player1alive == true && player2alive == false) {
				cameraSpeed = speed1;
				player = Hero1;
			}
			if (player1alive == false && player2alive == true) {
				cameraSpeed = speed2;
				player = Hero2;
			}
			// With both alive the boss scroll speed is their mean, e.g. speeds 4 and 6 give 5.
			if (player1alive == true && player2alive == true)
				cameraSpeed = (speed1 + speed2) / 2;
		}
		if (bossEnabled && !detected) {
			if(transform.position.x <= bossX) 
				transform.Translate(Vector3.right * Time.deltaTime * cameraSpeed);
		}

		// detected has hysteresis: each Enemy collider adds 0.5, so with wallAmount 3 and
		// wallBreak 1, six colliders (3.0) stop the camera, and it stays stopped until fewer than
		// two remain (under 1.0).
		hitColliders = Physics.OverlapSphere (transform.position, radius);
		enemies = 0;
		Scan();
		if (enemies >= wallAmount && detected == false) {
			detected = true;
		}
		if (enemies < wallBreak && bossEnabled == false) {
			detected = false;
		}
	}

	void Scan() {
		foreach(Collider collider in (IEnumerable)hitColliders) {
			if (collider.gameObject.tag == "Enemy") enemies += 0.5f;
		}
	}

	void cameraMove () {
		if (!bossEnabled && !detected)
			transform.Translate(Vector3.right * Time.deltaTime * cameraSpeed);
	}

	/// <summary>
	/// Clears detected so the boss scroll can start; the scan can still set it again, which halts
	/// that scroll.
	/// </summary>
	void boss () {
		bossEnabled = true;
		detected = false;
	}
}
