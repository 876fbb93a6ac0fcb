// The example that starts a stage. Unity would load a stage scene and call the scripts; here this
// program builds the objects one stage needs out of the game's own classes, writes the save that
// boot and player select leave for one player, and runs frames on the engine stand-in with a short
// scripted input: walk right to the enemy and slash until it dies.
using System;
using UnityEngine;

static class Program
{
	static GameObject Make(string name, string tag, params Type[] components)
	{
		return new GameObject(name, components) { tag = tag };
	}

	static GameObject Blank(string name, Transform parent)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(false);
		return go;
	}

	static int Main()
	{
		// What Scene1 and PlayerSelect leave for one player who picked the first hero.
		foreach (var (key, value) in new (string, float)[] {
			("attack1", 2), ("shoot1", 2), ("defense1", 2), ("run1", 2), ("level1", 1), ("skillPoints1", 0),
			("experience1", 0), ("levelsUnlocked", 1), ("music", 0.8f), ("SFX", 0.5f), ("prefsCreated", 1),
			("players", 1), ("firstPlayer", 1), ("player1", 1), ("player2", 0), ("level", 1) })
			PlayerPrefs.SetFloat(key, value);
		UnityEngine.Random.InitState(1);

		GameObject sfx = Make("SFX", "SFX", typeof(AudioSource), typeof(SFX));
		SFX sounds = sfx.GetComponent<SFX>();
		sounds.Hit2 = sounds.Hit3 = sounds.Hit4 = new AudioClip("Hit");
		sounds.Swing1 = sounds.Swing2 = sounds.Swing3 = new AudioClip("Swing");
		Make("ENTIRE SHIP", "Untagged");
		GameObject camera = Make("Main Camera", "MainCamera", typeof(Camera), typeof(Camera1));

		// The hero, as the stage's prefab would hold it.
		GameObject hero = Make("Hero", "Player", typeof(CharacterController), typeof(BoxCollider), typeof(Animator),
			typeof(SpriteRenderer), typeof(Flip), typeof(Shield), typeof(movement), typeof(Experience), typeof(Attack),
			typeof(Dodge), typeof(PlayerHeath), typeof(ColorRenderer));
		hero.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		var flip = hero.GetComponent<Flip>();
		flip.Hero1 = new RuntimeAnimatorController("Hero1");
		var shield = hero.GetComponent<Shield>();
		shield.targetScript = flip;
		shield.shieldIndicator = Blank("ShieldBroken", hero.transform);
		var walk = hero.GetComponent<movement>();
		walk.targetScript = shield;
		walk.sprintBar = Blank("Sprintbar", hero.transform);
		var exp = hero.GetComponent<Experience>();
		exp.neededExp = 100;
		exp.Aura = Blank("Aura", hero.transform);
		var attack = hero.GetComponent<Attack>();
		attack.targetScript = flip;
		attack.targetScript2 = walk;
		attack.targetScript3 = shield;
		attack.targetScript4 = exp;
		var dodge = hero.GetComponent<Dodge>();
		dodge.distance = 0.3f;
		dodge.timer = 0.02f;
		dodge.knockDistance = 0.2f;
		var heroHealth = hero.GetComponent<PlayerHeath>();
		heroHealth.targetScript = exp;
		heroHealth.health = heroHealth.maxhealth = 10;
		heroHealth.lowHealth = Blank("LowHealth", hero.transform);
		heroHealth.youDied = Blank("YouDied", null);
		hero.GetComponent<ColorRenderer>().targetScript = attack;

		// One enemy a few units to the right.
		GameObject enemy = Make("Pirate", "Enemy", typeof(BoxCollider), typeof(Animator), typeof(SpriteRenderer),
			typeof(EnemyAI), typeof(Health), typeof(HitDamage));
		enemy.transform.position = new Vector3(5, 0, 0);
		var ai = enemy.GetComponent<EnemyAI>();
		ai.speed = 1;
		ai.damage = 1;
		ai.attackWait = 1.5f;
		ai.animWait = 0.3f;
		ai.twoplayerMulti = 1.5f;
		ai.left = new Vector3(1, 1, 1);
		ai.right = new Vector3(-1, 1, 1);
		var enemyHealth = enemy.GetComponent<Health>();
		enemyHealth.health = 12;
		enemyHealth.expAmount = 30;
		enemyHealth.knockDistance = 0.2f;
		var number = Host.Prefab(new GameObject("HitNumber", typeof(HitNumber)));
		var hits = enemy.GetComponent<HitDamage>();
		hits.three = hits.four = number;

		float time = 0, nextReport = 0;
		bool dead = false, slash = false;
		while (time < 30 && !dead)
		{
			float gap = enemy.transform.position.x - hero.transform.position.x;
			Host.SetAxis("Horizontal", gap > 1.6f ? 1 : 0);
			slash = gap <= 1.6f && !slash;
			Host.SetButton("Slash", slash);
			Host.Frame();
			time += 1 / 60f;
			dead = enemy.tag == "Dead";
			if (time >= nextReport || dead)
			{
				Console.WriteLine($"t={time,5:F1}s  hero x={hero.transform.position.x,5:F2} health={heroHealth.health,4}  enemy x={enemy.transform.position.x,5:F2} health={enemyHealth.health,4}  hero exp={exp.experience:F1}");
				nextReport += 1;
			}
		}
		Host.Run(0.5f);
		Console.WriteLine($"hero experience {exp.experience:F1}, enemy animation DEATH: {enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DEATH")}");
		Console.WriteLine(dead ? "The enemy died." : "The enemy did not die.");
		return dead ? 0 : 1;
	}
}
