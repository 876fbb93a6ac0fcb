/*
 * Once at scene start, shows or hides each hero with its two matching interface objects, from the
 * player count and chosen hero in PlayerPrefs. Two players enable all six; one player enables the
 * chosen hero's three and disables the rest.
 */
using UnityEngine;

[System.Serializable]
public class CoopController : MonoBehaviour {
		float players;
		float firstPlayer;
		public GameObject Hero1;
		public GameObject Player1Excl;
		public GameObject Player1Bars;
		public GameObject Hero2;
		public GameObject Player2Excl;
		public GameObject Player2Bars;

		void Start () {
		players = PlayerPrefs.GetFloat("players");
		firstPlayer = PlayerPrefs.GetFloat("firstPlayer");

		// FindGameObjectWithTag only finds active objects; a hero not looked up keeps its
		// Inspector reference for the SetActive(false) below.
		if (players == 2 || firstPlayer == 1)
			Hero1 = GameObject.FindGameObjectWithTag("Player");

		if (players == 2 || firstPlayer == 2)
			Hero2 = GameObject.FindGameObjectWithTag("Player2");

		if (players == 2) {
			Hero1.SetActive(true);
			Player1Excl.SetActive(true);
			Player1Bars.SetActive(true);
			Hero2.SetActive(true);
			Player2Excl.SetActive(true);
			Player2Bars.SetActive(true);
		}

		if (players == 1 && firstPlayer == 1) {
			Hero1.SetActive(true);
			Player1Excl.SetActive(true);
			Player1Bars.SetActive(true);
			Hero2.SetActive(false);
			Player2Excl.SetActive(false);
			Player2Bars.SetActive(false);
		}

		if (players == 1 && firstPlayer == 2) {
			Hero1.SetActive(false);
			Player1Excl.SetActive(false);
			Player1Bars.SetActive(false);
			Hero2.SetActive(true);
			Player2Excl.SetActive(true);
			Player2Bars.SetActive(true);
		}
	}
}
