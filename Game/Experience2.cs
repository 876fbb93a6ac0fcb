/*
 * Keeps one hero's experience, level and skill points, loading them from PlayerPrefs keys chosen
 * by the "player2" slot (1 to 3) and writing them back in saveExp. Update checks every frame for a
 * level-up, which grants skill points, shows an aura and re-sends "Start" to this object. The
 * leveledUp flag keeps that repeated Start from overwriting the new values with the saved ones.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Experience2 : MonoBehaviour {
		public float experience;
		
		public float level;
		
		public float skillPoints;
		
		public float neededExp;
		
		public float expAmount;
		
		public GameObject Aura;
		
		public bool leveledUp;
		
		private GameObject SFX;
		
		private int player;
		
		public virtual void Start() {
				SFX = GameObject.FindGameObjectWithTag("SFX");
				player = (int)PlayerPrefs.GetFloat("player2");
				// Skipped after a level-up, so the re-sent Start keeps the in-memory values. Slots
				// other than 1 to 3 load nothing.
				if (!(leveledUp)) {
						if (player == 1) skillPoints = PlayerPrefs.GetFloat("skillPoints1");
						if (player == 1) experience = PlayerPrefs.GetFloat("experience1");
						if (player == 1) level = PlayerPrefs.GetFloat("level1");
						if (player == 2) skillPoints = PlayerPrefs.GetFloat("skillPoints2");
						if (player == 2) experience = PlayerPrefs.GetFloat("experience2");
						if (player == 2) level = PlayerPrefs.GetFloat("level2");
						if (player == 3) skillPoints = PlayerPrefs.GetFloat("skillPoints3");
						if (player == 3) experience = PlayerPrefs.GetFloat("experience3");
						if (player == 3) level = PlayerPrefs.GetFloat("level3");
				}
		}
		
		public virtual void Update() {
				// Levels stop at 10. Overflow is dropped: with neededExp 100, 130 experience at
				// level 3 becomes 0 experience at level 4, plus 4 points.
				if (!(experience < neededExp) && !(level >= 10)) {
						experience = 0;
						skillPoints += 4;
						level += 1;
						leveledUp = true;
						// Runs Start on every component of this object, so values derived from the
						// level can be recomputed.
						gameObject.SendMessage("Start", null, SendMessageOptions.DontRequireReceiver);
						StartCoroutine(auraControl());
				}
		}
		
		public virtual void gainExp(float expAmount) {
				// Gains shrink with level: 20 at level 4 adds 5. Level is the divisor, so a level
				// of 0 gives an infinite gain. The parameter hides the field of the same name.
				float gained = expAmount / level;
				experience += gained;
		}
		
		/// <summary>
		/// Writes to the same slot keys Start reads.
		/// </summary>
		public virtual void saveExp() {
				if (player == 1) PlayerPrefs.SetFloat("experience1", experience);
				if (player == 1) PlayerPrefs.SetFloat("level1", level);
				if (player == 1) PlayerPrefs.SetFloat("skillPoints1", skillPoints);
				if (player == 2) PlayerPrefs.SetFloat("experience2", experience);
				if (player == 2) PlayerPrefs.SetFloat("level2", level);
				if (player == 2) PlayerPrefs.SetFloat("skillPoints2", skillPoints);
				if (player == 3) PlayerPrefs.SetFloat("experience3", experience);
				if (player == 3) PlayerPrefs.SetFloat("level3", level);
				if (player == 3) PlayerPrefs.SetFloat("skillPoints3", skillPoints);
		}
		
		public virtual IEnumerator auraControl() {
				SFX.SendMessage("LevelUp", null, SendMessageOptions.DontRequireReceiver);
				Aura.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				Aura.SetActive(false);
		}
}
