/*
 * Each frame copies health from PlayerHeath2 and the reload value from Attack2, then sizes two
 * scrollbars from them.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class Healthbar2 : MonoBehaviour {
		public float health;
		
		public float maxhealth;
		
		public Scrollbar Healthbar;
		
		public float reload;
		
		public GameObject fill;
		
		public Scrollbar Reloadbar;
		
		public PlayerHeath2 targetScript;
		
		public Attack2 targetScript2;
		
		public virtual void Update() {
				health = targetScript.health;
				maxhealth = targetScript.maxhealth;
				// Above maximum neither branch sets the size, so the bar keeps its last value.
				if (health == maxhealth) Healthbar.size = 1;
				if (!(health >= maxhealth)) Healthbar.size = health / maxhealth - 0.1f;
				if (!(health > 0)) fill.SetActive(false);
				reload = targetScript2.shootbar;
				// Reload runs 0 to 100. Below 100 the bar is 0.1 short, so 50 gives 0.4.
				if (!(reload >= 100)) Reloadbar.size = reload / 100 - 0.1f;
				if (!(reload < 100)) Reloadbar.size = reload / 100;
		}
}
