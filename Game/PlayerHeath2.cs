/*
 * Tracks the second hero's health and handles damage, death and the return to a menu. Start waits
 * briefly, then derives maximum health from the level in Experience2 and the slot's saved defense.
 * Update watches for death, and in two-player mode it restarts only when the hero tagged "Player"
 * is dead too. restart saves experience by message, then loads the upgrade scene when points
 * remain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
[System.Serializable]
public class PlayerHeath2 : MonoBehaviour {
		public float health;
		
		public float maxhealth;
		
		public GameObject lowHealth;
		
		public Experience2 targetScript;
		
		public GameObject youDied;
		
		private Animator animator;
		
		private float healthSkill;
		
		private float level;
		
		private float damage;
		
		private float players;
		
		private GameObject Hero;
		
		private int player;
		
		private GameObject SFX;
		
		private bool restarting;
		
		public virtual IEnumerator Start() {
				SFX = GameObject.FindGameObjectWithTag("SFX");
				Hero = GameObject.FindGameObjectWithTag("Player");
				players = PlayerPrefs.GetFloat("players");
				animator = (Animator)GetComponent(typeof(Animator));
				// By the time this wait ends the other components' Start calls have run, so
				// Experience2's level is loaded.
				yield return new WaitForSeconds(0.1f);
				float healthalg;
				player = (int)PlayerPrefs.GetFloat("player2");
				if (player == 1) healthSkill = PlayerPrefs.GetFloat("defense1");
				if (player == 2) healthSkill = PlayerPrefs.GetFloat("defense2");
				if (player == 3) healthSkill = PlayerPrefs.GetFloat("defense3");
				level = targetScript.level;
				healthalg = healthSkill * 2;
				// Level 4 and defense 3 give 4*3+5 + 3*2 = 23.
				maxhealth = level * 3 + 5;
				maxhealth += healthalg;
				health = maxhealth;
		}
		
		public virtual void Update() {
				PlayerHeath playerHeath = null;
				if (players == 2) playerHeath = (PlayerHeath)Hero.GetComponent(typeof(PlayerHeath));
				CharacterController characterController = (CharacterController)GetComponent(typeof(CharacterController));
				// Re-enabled every frame; it stays off only while dead, because the death branch
				// disables it again each frame.
				characterController.enabled = true;
				if (!(health > 0)) {
						animator.Play("DEATH");
						characterController.enabled = false;
						animator.SetBool("Attacking", true);
						animator.SetBool("Dead", true);
						// restart is started again each frame while dead; only the first one goes
						// on.
						if (players == 2 && !(playerHeath.health > 0)) StartCoroutine(restart());
						if (players == 1) StartCoroutine(restart());
				}
				if (!(health < maxhealth)) health = maxhealth;
				// The warning shows while 0 < health ≤ maxhealth/4; with a maximum of 20, that is
				// health 0.1 to 5.
				if (!(health <= 0)) if (!(maxhealth / 4 < health)) lowHealth.SetActive(true); else lowHealth.SetActive(false); else lowHealth.SetActive(false);
		}
		
		public virtual void healthPowerup() {
				// In single-player mode it adds half the maximum, and Update clamps any excess. In
				// two-player mode it refills fully.
				if (players == 1) health += maxhealth / 2; else health = maxhealth;
		}
		
		/// <summary>
		/// Ignored once dead. "Flinch" stays true for 0.1 seconds, which keeps movement2 from
		/// playing idle, walk or run. The parameter hides the private field of the same name.
		/// </summary>
		public virtual IEnumerator ApplyDamage(float damage) {
				if (!animator.GetBool("Dead")) {
						SFX.SendMessage("Hit", null, SendMessageOptions.DontRequireReceiver);
						animator.SetBool("Flinch", true);
						animator.Play("DAMAGE");
						health -= damage;
						yield return new WaitForSeconds(0.1f);
						animator.SetBool("Flinch", false);
				}
		}
		
		public virtual IEnumerator restart() {
				// The flag makes the repeated per-frame starts exit at once.
				if (restarting) yield break;
				restarting = true;
				gameObject.SendMessage("saveExp", null, SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(1.5f);
				youDied.SetActive(true);
				yield return new WaitForSeconds(4);
				float skillPoints = 0;
				if (player == 1) skillPoints = PlayerPrefs.GetFloat("skillPoints1");
				if (player == 2) skillPoints = PlayerPrefs.GetFloat("skillPoints2");
				if (player == 3) skillPoints = PlayerPrefs.GetFloat("skillPoints3");
				// Unspent points lead to the upgrade scene, and exactly zero to level select.
				if (!(skillPoints <= 0)) SceneManager.LoadScene("Upgrade2");
				if (skillPoints == 0) SceneManager.LoadScene("LevelSelect");
		}
}
