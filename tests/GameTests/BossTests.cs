using UnityEngine;
using Xunit;
using static Play;

public class BossTests
{
	/// <summary>One hero on the stage (the second one stands by, unused).</summary>
	static (GameObject, PlayerHeath, AudioSource) Arena()
	{
		var (one, sound) = Stage.Solo();
		return (one, one.GetComponent<PlayerHeath>(), sound);
	}

	/// <summary>A boss with its scanner and its route points at the given x positions.</summary>
	static T Boss<T>(float x, params float[] route) where T : MonoBehaviour
	{
		GameObject boss = Stage.Enemy(x, 0, typeof(T), typeof(BossScanner), typeof(GolemHealth));
		boss.GetComponent<BossScanner>().radius = 1.5f;
		var script = boss.GetComponent<T>();
		Stage.Set(script, "boss", boss.transform);
		Stage.Set(script, "boss2", boss);
		for (int i = 0; i < route.Length; i++)
		{
			var point = new GameObject("target" + (i + 1));
			point.transform.position = new Vector3(route[i], 0, 0);
			Stage.Set(script, "target" + (i + 1), point.transform);
		}
		return script;
	}

	[Fact]
	public void BossAIChasesTheHeroSwingsAndIsBlockedByTheShield()
	{
		var (hero, health, _) = Arena();
		GameObject boss = Stage.Enemy(4, 0, typeof(BossAI));
		var ai = boss.GetComponent<BossAI>();
		ai.Swing = new AudioClip("Swing");
		ai.Block = new AudioClip("Block");
		AudioSource own = boss.GetComponent<AudioSource>();
		Host.Run(1);
		Assert.InRange(X(boss), 2.9f, 3.1f);
		Assert.True(Stage.Playing(boss, "WALK") && ai.frontAttack);
		Until(() => health.health < 12, 5);
		Assert.Equal(10, health.health);
		Assert.Equal(-0.5f, X(hero), 2);
		Assert.True(Stage.Playing(boss, "ATTACK1") || Stage.Playing(boss, "ATTACK2"));
		Assert.Equal("Swing", Play.Last(own));
		Host.SetAxis("L2", 1);
		Until(() => X(hero) < -0.9f, 5);
		Assert.Equal(10, health.health);
		Assert.Equal("Block", Play.Last(own));
		hero.transform.position = new Vector3(-30, 0, 0);
		Host.Run(0.1f);
		Assert.True(Stage.Playing(boss, "IDLE"));
	}

	[Fact]
	public void AztekGodWalksItsRouteAndBreaksAFacingShield()
	{
		var (hero, health, sound) = Arena();
		hero.transform.position = new Vector3(0, 0, 20);
		var god = Boss<AztekGod>(8, 10, 0, 12, 14);
		god.speed = 4;
		Host.Frame();
		god.SendMessage("LightDamage");
		Assert.True(Stage.Playing(god.gameObject, "DAMAGE"));
		Until(() => god.nextTarget == 2, 2);
		Assert.Equal(1, god.transform.localScale.x);
		Host.Run(0.1f);
		Assert.True(god.frontAttack && Stage.Playing(god.gameObject, "WALK"));
		god.speed = 0;
		Host.Frame();
		hero.transform.position = new Vector3(X(god) - 1.2f, 0, 0);
		Host.Frame();
		Host.Frame();
		Assert.Equal(1, god.playerView);
		Until(() => health.health < 12, 3);
		Assert.Equal(10, health.health);
		Assert.Equal(X(god) - 1.7f, X(hero), 2);
		Assert.True(Stage.Playing(god.gameObject, "ATTACK1") || Stage.Playing(god.gameObject, "ATTACK2"));
		Until(() => !god.animator.GetBool("Anim"), 2);
		hero.transform.position = new Vector3(X(god) - 1.2f, 0, 0);
		HitThenBlockAgain(hero, health, sound);
	}

	[Fact]
	public void TritonWalksItsRouteAndStrikesTheWayItFaces()
	{
		var (hero, health, sound) = Arena();
		hero.transform.position = new Vector3(0, 0, 20);
		var triton = Boss<Triton>(8, 10, 4, 2, 12);
		triton.speed = 4;
		triton.animWait = 0;

		// Walking right, it strikes a hero in its path ahead and knocks it right.
		Host.Run(0.2f);
		hero.transform.position = new Vector3(X(triton) + 1.2f, 0, 0);
		float start = X(hero);
		Until(() => health.health < 12, 1);
		Assert.Equal(10, health.health);
		Assert.Equal(start + 0.5f, X(hero), 2);
		hero.transform.position = new Vector3(0, 0, 20);

		Until(() => triton.nextTarget == 2, 2);
		Assert.Equal(-1, triton.transform.localScale.x);
		Until(() => triton.nextTarget != 2, 3);
		Assert.Contains(triton.nextTarget, new[] { 3, 4 });

		// Standing, it strikes left; a shield facing it blocks.
		triton.speed = 0;
		hero.transform.position = new Vector3(X(triton) - 1.2f, 0, 0);
		Host.Frame();
		Host.Frame();
		Assert.True(triton.frontAttack);
		HitThenBlockAgain(hero, health, sound);
	}

	[Fact]
	public void StoneGolemSmashesOnItsRouteAndSpeedsUpAsItWeakens()
	{
		var (hero, health, sound) = Arena();
		hero.transform.position = new Vector3(0, 0, 20);
		var golem = Boss<StoneGolem>(8, 6, 10);
		golem.smashTime = 1;
		golem.speed = 4;
		Host.Run(0.2f);
		Assert.False(golem.idleBoss.activeSelf);
		Until(() => System.Math.Abs(X(golem) - 6) < 1e-3, 1);
		Assert.True(Stage.Playing(golem.gameObject, "IDLE"));
		Until(() => Stage.Playing(golem.gameObject, "ATTACK2"), 3);
		Assert.Equal(10, X(golem), 3);
		Host.Run(0.6f);
		Assert.Equal("Smash1", Play.Last(sound));
		Until(() => Stage.Playing(golem.gameObject, "RESET"), 2);

		Phases(golem.GetComponent<GolemHealth>(), () => (golem.speed, golem.smashTime), (3.5f, 3f), (4f, 2.5f));

		// A hero in view is swung at: damage and a far knock, or a broken shield.
		golem.speed = 0;
		Until(() => !golem.animator.GetBool("Anim"), 4);
		hero.transform.position = new Vector3(X(golem) - 1.2f, 0, 0);
		float x = X(hero);
		Until(() => health.health < 12, 3);
		Assert.Equal(10, health.health);
		Host.Run(0.7f);
		Assert.Equal(x - 3, X(hero), 2);
		hero.transform.position = new Vector3(X(golem) - 1.2f, 0, 0);
		HitThenBlockAgain(hero, health, sound);
	}

	/// <summary>At half and at a third of its 30 health the boss takes the given speed and smash
	/// time; its health is then full again.</summary>
	static void Phases(GolemHealth life, System.Func<(float, float)> pace, (float, float) half, (float, float) third)
	{
		life.health = 15;
		Host.Frame();
		Assert.Equal(half, pace());
		life.health = 10;
		Host.Frame();
		Assert.Equal(third, pace());
		life.health = 30;
	}

	/// <summary>The hero raises the shield facing the boss: knocked back (the shield broken where
	/// the boss breaks it), unhurt, with the Block sound.</summary>
	static void HitThenBlockAgain(GameObject hero, PlayerHeath health, AudioSource sound, bool breaks = true, float seconds = 5)
	{
		Host.SetAxis("L2", 1);
		float before = health.health, x = X(hero);
		Until(() => hero.GetComponent<Shield>().broken || X(hero) < x - 0.4f, seconds);
		Host.Frame();
		Assert.Equal(before, health.health);
		Assert.True(X(hero) < x - 0.4f);
		Assert.Equal(breaks, hero.GetComponent<Shield>().broken);
		Assert.StartsWith("Block", Play.Last(sound));
	}

	[Fact]
	public void FireDemonRaisesItsFirewallWhichBurnsTheHero()
	{
		var (hero, health, sound) = Arena();
		hero.transform.position = new Vector3(0, 0, 20);
		var demon = Boss<FireDemon>(8, 6, 10);
		demon.smashTime = 1;
		demon.speed = 4;
		var wall = new GameObject("Firewall", typeof(Animator), typeof(BoxCollider), typeof(Firewall));
		wall.GetComponent<BoxCollider>().isTrigger = true;
		wall.GetComponent<Firewall>().damage = 3;
		wall.transform.position = new Vector3(0, 0, 20);
		wall.SetActive(false);
		demon.fireWall = wall;
		Until(() => Stage.Playing(demon.gameObject, "ATTACK2"), 4);
		Assert.False(wall.activeSelf);
		Host.Run(1.05f);
		Assert.True(wall.activeSelf);
		Host.Run(0.1f);
		Assert.Equal(12 - 3, health.health);
		Host.Run(0.7f);
		Assert.Equal(-1.5f, X(hero), 2);
		Until(() => wall.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("FADE"), 2);
		Host.Run(0.8f);
		Assert.False(wall.activeSelf);

		Phases(demon.GetComponent<GolemHealth>(), () => (demon.speed, demon.smashTime), (4f, 1.5f), (4.5f, 1f));

		demon.speed = 0;
		Until(() => !demon.animator.GetBool("Anim"), 4);
		hero.transform.position = new Vector3(X(demon) - 1.2f, 0, 0);
		Until(() => health.health < 9, 3);
		Assert.Equal(9 - 2, health.health);
		Host.Run(0.7f);
		hero.transform.position = new Vector3(X(demon) - 1.2f, 0, 0);
		HitThenBlockAgain(hero, health, sound);
	}

	[Fact]
	public void MechBossFiresMissilesSmashesAndDashes()
	{
		var (hero, health, sound) = Arena();
		hero.transform.position = new Vector3(2.8f, 0, -0.8f);
		var mech = Boss<MechBoss>(8, 8, 4, 10, 12);
		mech.smashTime = 1;
		mech.speed = 4;
		var missile = Host.Prefab(new GameObject("Missile", typeof(Animator), typeof(BoxCollider), typeof(MechMissile)));
		missile.GetComponent<BoxCollider>().isTrigger = true;
		missile.GetComponent<BoxCollider>().enabled = false;
		missile.GetComponent<BoxCollider>().size = new Vector3(10, 1, 10);
		missile.GetComponent<MechMissile>().damage = 3;
		var flame = new GameObject("Flame");
		flame.transform.parent = missile.transform;
		flame.SetActive(false);
		mech.missle = missile.transform;
		// A box on layer 8, which the sweeps leave out, stands in the upper ray's way at the second point.
		new GameObject("Layer 8", typeof(BoxCollider)) { layer = 8 }.transform.position = new Vector3(3.4f, 0, 0.6f);
		Host.Run(2.9f);
		Assert.Null(GameObject.Find("Missile(Clone)"));
		Host.Run(0.9f);
		Assert.True(Stage.Playing(mech.gameObject, "RANGED"));
		var shot = GameObject.Find("Missile(Clone)").GetComponent<MechMissile>();
		Host.Run(1.85f);
		Assert.True(shot.transform.GetChild(0).gameObject.activeSelf && shot.collide.enabled);
		Assert.True(Stage.Playing(shot.gameObject, shot.top ? "top" : "bottom"));
		Assert.Equal(12 - 3, health.health);
		Host.Run(1);
		Assert.True(shot == null);

		// On to the second point: the swing and the smash strike the hero and throw it far left.
		Until(() => Stage.Playing(mech.gameObject, "ATTACK2"), 4);
		Assert.Equal(4, X(mech), 3);
		Host.Run(0.6f);
		Assert.Equal("Smash1", Play.Last(sound));
		Assert.True(health.health <= 9 - 2 && X(hero) < 0);

		// Then the dash out and back at 2.5 times the speed.
		Until(() => X(mech) > 4.01f, 3);
		float x = X(mech);
		Host.Frame();
		Assert.Equal(4 * 2.5f / 60, X(mech) - x, 2);

		Phases(mech.GetComponent<GolemHealth>(), () => (mech.speed, mech.smashTime), (6f, 2f), (7f, 1.5f));

		// Next time round, once the missile is spent, the hero waits behind a raised shield.
		Until(() => Stage.Playing(mech.gameObject, "RANGED"), 6);
		Host.Run(3.6f);
		Assert.Null(GameObject.Find("Missile(Clone)"));
		hero.transform.position = new Vector3(2.8f, 0, -0.8f);
		HitThenBlockAgain(hero, health, sound, true, 12);
	}

	[Fact]
	public void FinalBossStrikesHeroesOnEitherSideShootsOnceAndTeleports()
	{
		var (hero, health, sound) = Arena();
		GameObject boss = Stage.Enemy(3, 0, typeof(FinalBoss), typeof(Health));
		var final = boss.GetComponent<FinalBoss>();
		final.rangedPercentage = 1;
		final.shootForce = 50000;
		final.myMuzzle = boss.transform;
		final.bulletPrefab = Stage.Prefab("Fireball", "Untagged", typeof(BoxCollider), typeof(Rigidbody));
		final.hitsTillTeleport = 3;
		final.teleSpots = new[] { new GameObject("Spot A").transform, new GameObject("Spot B").transform };
		final.teleSpots[0].position = new Vector3(20, 0, 0);
		final.teleSpots[1].position = new Vector3(30, 0, 0);
		Host.Run(0.2f);
		Assert.True(final.frontAttack && Stage.Playing(boss, "RANGED"));
		Host.Run(0.6f);
		var fireball = GameObject.Find("Fireball(Clone)");
		Assert.True(fireball.GetComponent<Rigidbody>().velocity.x < 0);
		fireball.SetActive(false);

		// The hero on its left, then on its right: each is struck and knocked away.
		Until(() => health.health < 12, 5);
		Assert.Equal(10, health.health);
		Assert.Equal(-0.5f, X(hero), 2);
		Assert.Null(GameObject.Find("Fireball(Clone)"));
		hero.transform.position = new Vector3(X(boss) + 1.2f, 0, 0);
		float x = X(hero);
		Until(() => health.health < 10, 5);
		Assert.False(final.frontAttack);
		Assert.Equal(8, health.health);
		Assert.Equal(x + 0.5f, X(hero), 2);

		// The hero faces it behind a shield: blocked.
		hero.transform.position = new Vector3(X(boss) - 1.2f, 0, 0);
		HitThenBlockAgain(hero, health, sound, false);

		// Every hitsTillTeleport hits it teleports to one of its spots, and the count falls to 2;
		// in turn it reaches every spot, the last one too.
		var reached = new System.Collections.Generic.HashSet<int>();
		int Spot() => System.Array.FindIndex(final.teleSpots, s => System.Math.Abs(X(boss) - s.position.x) < 0.5f);
		for (int i = 0; i < 3; i++) boss.SendMessage("StrongDamage", 0);
		reached.Add(Spot());
		Assert.False(boss.GetComponent<SpriteRenderer>().enabled);
		Host.Run(0.6f);
		Assert.True(boss.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(2, final.hitsTillTeleport);
		for (int i = 0; i < 5 && reached.Count < 2; i++)
		{
			boss.transform.position = new Vector3(50, 0, 0);
			boss.SendMessage("LightDamage", 0);
			boss.SendMessage("LightDamage2", 0);
			reached.Add(Spot());
		}
		Assert.Equal(new[] { 0, 1 }, System.Linq.Enumerable.Order(reached));
		Assert.Equal(2, final.hitsTillTeleport);

		// Two heroes: the nearer is its target each frame, even after the other came closer once.
		Play.Fresh();
		Stage.World();
		var (first, second) = Stage.Heroes(2, 1);
		final = Stage.Enemy(10, 0, typeof(FinalBoss), typeof(Health)).GetComponent<FinalBoss>();
		first.transform.position = new Vector3(7, 0, 0);
		Host.Frame();
		Assert.Same(first.transform, final.target);
		first.transform.position = new Vector3(2, 0, 0);
		second.transform.position = new Vector3(5, 0, 0);
		Host.Frame();
		Assert.Same(second.transform, final.target);
	}
}
