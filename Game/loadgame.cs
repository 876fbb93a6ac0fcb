using UnityEngine;
using UnityEngine.SceneManagement;

public class loadgame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Holding either Roll or Start on any frame opens the Logo scene.
		if (Input.GetButton ("Roll") == true)
			SceneManager.LoadScene ("Logo");

		if (Input.GetButton ("Start") == true)
			SceneManager.LoadScene ("Logo");
	}
}
