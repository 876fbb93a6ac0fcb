/*
 * Reads the player count and first-player choice from PlayerPrefs, then finds the tagged players
 * and camera. Each frame it checks whether a tracked player has come within closetowall units of
 * this spawner on x. When one has, spawn places the Enemy prefab distance units behind and/or
 * ahead of the camera on x, keeping this object's y, z and rotation. It then destroys the spawner,
 * so each spawner fires once.
 */
using UnityEngine;

[System.Serializable]
public class Spawner : MonoBehaviour {
	
	public Transform Enemy;
	public float topZ;
	public float bottomZ;
	public bool front;
	public bool back;
	public float distance = 9;
	public float closetowall = 1;
	
	private GameObject MainCamera;
	
	//PLAYERS
	private GameObject player1;
	private GameObject player2;
	
	private float players;
	private float firstPlayer;
	
	public Camera1 targetScript;
	public bool detected = false;
	
	public virtual void Start()
	{
		players = PlayerPrefs.GetFloat("players");
		firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
		
		// A player is tracked when two are playing or when the first-player choice names it; for
		// example, players 1 with firstPlayer 2 tracks only player2.
		if(players == 2 || firstPlayer == 1) {
			player1 = GameObject.FindGameObjectWithTag ("Player");
		}
		if(players == 2 || firstPlayer == 2) {
			player2 = GameObject.FindGameObjectWithTag ("Player2");
		}
		MainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
	}
	
	public virtual void Update ()
	{
		// The difference also stays at or below closetowall once the player has moved past the
		// spawner.
		if((players == 2 || firstPlayer == 1) && transform.position.x - player1.transform.position.x <= closetowall) {
			spawn();
		}
		else if((players == 2 || firstPlayer == 2) && transform.position.x - player2.transform.position.x <= closetowall) {
			spawn();
		}
	}
	
	public virtual void spawn ()
	{
		Debug.Log("PLAYER DETECTED");
		if(back == true) {
			Vector3 position = transform.position;
			position.x = MainCamera.transform.position.x - distance;
			Instantiate(Enemy, position, transform.rotation);
		}
		if(front == true) {
			Vector3 position = transform.position;
			position.x = MainCamera.transform.position.x + distance;
			Instantiate(Enemy, position, transform.rotation);
		}
		Destroy(gameObject);
	}
}
