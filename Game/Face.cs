/*
 * Reads the stored face number for player one or two on start and shows at most one of three face
 * objects, the one matching 1, 2 or 3.
 */
using UnityEngine;

[System.Serializable]
public class Face : MonoBehaviour {
	
	public bool player1 = true;
	public float face;
	public GameObject Face1;
	public GameObject Face2;
	public GameObject Face3;
	
	public virtual void Start()
	{
		if(player1 == true) {
			face = PlayerPrefs.GetFloat("player1");
		}
		if(player1 == false) {
			face = PlayerPrefs.GetFloat("player2");
		}
		
		// All three are hidden first, so a stored value other than 1, 2 or 3 leaves every face
		// hidden.
		Face1.SetActive(false);
		Face2.SetActive(false);
		Face3.SetActive(false);
		
		//set correct facec
		if(face == 1) {
			Face1.SetActive(true);
		}
		if(face == 2) {
			Face2.SetActive(true);
		}
		if(face == 3) {
			Face3.SetActive(true);
		}
	}
}
