using UnityEngine;

/// <summary>The stage objects that hero, enemy and boss tests share, built as a stage holds them.</summary>
static class Stage
{
	/// <summary>The save that boot and player select leave: hero 1 in player one's slot, hero 2 in
	/// player two's, and who plays.</summary>
	public static void Save(float players, float firstPlayer)
	{
		float[][] stats = { new float[] { 2, 2, 2, 2 }, new float[] { 3, 2, 2, 1 }, new float[] { 2, 2, 1, 3 } };
		for (int i = 0; i < 3; i++)
		{
			string n = (i + 1).ToString();
			PlayerPrefs.SetFloat("attack" + n, stats[i][0]);
			PlayerPrefs.SetFloat("shoot" + n, stats[i][1]);
			PlayerPrefs.SetFloat("defense" + n, stats[i][2]);
			PlayerPrefs.SetFloat("run" + n, stats[i][3]);
			PlayerPrefs.SetFloat("level" + n, 1);
		}
		PlayerPrefs.SetFloat("SFX", 0.5f);
		PlayerPrefs.SetFloat("players", players);
		PlayerPrefs.SetFloat("firstPlayer", firstPlayer);
		PlayerPrefs.SetFloat("player1", 1);
		PlayerPrefs.SetFloat("player2", 2);
	}

	/// <summary>The object tagged SFX, with every clip named after its field.</summary>
	public static AudioSource Sounds()
	{
		var go = new GameObject("SFX", typeof(AudioSource), typeof(SFX)) { tag = "SFX" };
		foreach (var f in typeof(SFX).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(go.GetComponent<SFX>(), new AudioClip(f.Name));
		return go.GetComponent<AudioSource>();
	}

	/// <summary>A prefab: an inactive-in-scene object that Instantiate copies.</summary>
	public static Transform Prefab(string name, string tag, params System.Type[] components)
	{
		return Host.Prefab(new GameObject(name, components) { tag = tag }).transform;
	}

	/// <summary>A hero with the given scripts, tagged Player or Player2, wired among themselves.</summary>
	public static GameObject Hero(string tag, params System.Type[] scripts)
	{
		var hero = new GameObject(tag == "Player" ? "Hero" : "Hero2", typeof(CharacterController), typeof(Animator),
			typeof(SpriteRenderer)) { tag = tag };
		hero.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		foreach (System.Type t in scripts) hero.AddComponent(t);
		foreach (MonoBehaviour m in hero.GetComponents<MonoBehaviour>()) Play.Wire(m, false);
		return hero;
	}

	public static readonly System.Type[] One = { typeof(Flip), typeof(Shield), typeof(movement), typeof(Experience),
		typeof(Attack), typeof(Dodge), typeof(PlayerHeath), typeof(ColorRenderer) };
	public static readonly System.Type[] Two = { typeof(Flip2), typeof(Shield2), typeof(movement2), typeof(Experience2),
		typeof(Attack2), typeof(Dodge2), typeof(PlayerHeath2), typeof(ColorRenderer2) };

	/// <summary>Both heroes of a full game, with the Inspector values a stage sets.</summary>
	public static (GameObject, GameObject) Heroes(float players, float firstPlayer)
	{
		Save(players, firstPlayer);
		GameObject one = Hero("Player", One), two = Hero("Player2", Two);
		foreach (GameObject hero in new[] { one, two })
		{
			foreach (MonoBehaviour m in hero.GetComponents<MonoBehaviour>())
			{
				Set(m, "health", 10f);
				Set(m, "maxhealth", 10f);
				Set(m, "neededExp", 100f);
				Set(m, "sprint", 100f);
				Set(m, "distance", 0.25f);
				Set(m, "timer", 0.05f);
				Set(m, "knockDistance", 0.5f);
				Set(m, "fastWait", 0.3f);
				Set(m, "rightShield", Shield("Shield right", 0.6f));
				Set(m, "leftShield", Shield("Shield left", -0.6f));
				Set(m, "bulletPrefab", Prefab("Bullet", "Bullet", typeof(BoxCollider), typeof(Rigidbody)));
				Set(m, "myMuzzle", hero.transform);
				Set(m, "shootForce", 50000f);
			}
		}
		one.transform.position = new Vector3(0, 0, 0);
		two.transform.position = new Vector3(0, 0, 3);
		return (one, two);
	}

	/// <summary>A shield prefab whose box stands out on its side of the hero.</summary>
	static Transform Shield(string name, float side)
	{
		Transform shield = Prefab(name, "Shield", typeof(BoxCollider));
		shield.GetComponent<BoxCollider>().center = new Vector3(side, 0, 0);
		return shield;
	}

	/// <summary>Sets a field of a script if it has one by that name.</summary>
	public static void Set(MonoBehaviour script, string field, object value)
	{
		var f = script.GetType().GetField(field);
		if (f != null && f.FieldType.IsInstanceOfType(value)) f.SetValue(script, value);
	}

	public static bool Playing(GameObject go, string state)
	{
		return go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
	}

	/// <summary>The stage around the fighters: the sounds, the camera with Camera1 and "ENTIRE SHIP".</summary>
	public static AudioSource World()
	{
		new GameObject("ENTIRE SHIP");
		new GameObject("Main Camera", typeof(Camera), typeof(Camera1)) { tag = "MainCamera" };
		return Sounds();
	}

	/// <summary>A fresh one-player stage: the world and player one's hero; player two's hero
	/// stands by, inactive.</summary>
	public static (GameObject, AudioSource) Solo()
	{
		Play.Fresh();
		AudioSource sound = World();
		var (one, two) = Heroes(1, 1);
		two.SetActive(false);
		return (one, sound);
	}

	/// <summary>An enemy tagged Enemy with the given scripts and the Inspector values a stage sets.</summary>
	public static GameObject Enemy(float x, float z, params System.Type[] scripts)
	{
		var enemy = new GameObject("Enemy", typeof(BoxCollider), typeof(Animator), typeof(SpriteRenderer)) { tag = "Enemy" };
		enemy.transform.position = new Vector3(x, 0, z);
		foreach (System.Type t in scripts) enemy.AddComponent(t);
		foreach (MonoBehaviour m in enemy.GetComponents<MonoBehaviour>())
		{
			Play.Wire(m, false);
			Set(m, "speed", 1f);
			Set(m, "damage", 2f);
			Set(m, "attackWait", 0.5f);
			Set(m, "animWait", 0.1f);
			Set(m, "twoplayerMulti", 1.5f);
			Set(m, "left", new Vector3(1, 1, 1));
			Set(m, "right", new Vector3(-1, 1, 1));
			Set(m, "health", 30f);
			Set(m, "expAmount", 20f);
			Set(m, "knockDistance", 0.25f);
		}
		return enemy;
	}
}

/// <summary>Counts what reaches its object: saveExp messages and enables.</summary>
class Probe : MonoBehaviour
{
	public int saves, enables;
	void saveExp() { saves++; }
	void OnEnable() { enables++; }
}
