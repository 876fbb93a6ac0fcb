/*
 * Sizes a UI scrollbar to the ratio of Experience2's current experience to its needed experience,
 * re-read every frame.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class ExpBar2 : MonoBehaviour {
		public float experience;
		
		public float neededExp;
		
		public Scrollbar ExpBar;
		
		public Experience2 targetScript;
		
		public virtual void Update() {
				experience = targetScript.experience;
				neededExp = targetScript.neededExp;
				// Below the threshold the bar shows 0.1 less than the ratio, so 30 of 60 gives
				// 0.4.
				if (!(experience >= neededExp)) ExpBar.size = experience / neededExp - 0.1f;
				if (!(experience < neededExp)) ExpBar.size = experience / neededExp;
		}
}
