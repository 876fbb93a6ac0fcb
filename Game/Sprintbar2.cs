/*
 * Sizes the sprint scrollbar to movement2's sprint, scaled so that 60 fills 0.6.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class Sprintbar2 : MonoBehaviour {
		public float sprint;
		
		public Scrollbar Sprintbar;
		
		public movement2 targetScript;
		
		public virtual void Update() {
				sprint = targetScript.sprint;
				Sprintbar.size = sprint / 100;
		}
}
