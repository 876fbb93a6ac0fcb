using UnityEngine;
using UnityEngine.SceneManagement;

public class loadgame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		bool thisFlag = true;

		// Holding either Roll or Start on any frame opens the Logo scene.
		if (Input.GetButton ("Roll") == thisFlag)
			SceneManager.LoadScene ("Logo");

		if (Input.GetButton ("Start") == thisFlag)
			SceneManager.LoadScene ("Logo");
	}
}
