/*
 * Checks enemy behaviour by stepping game time. Each test stages heroes and enemies with Stage and
 * Play, then advances the clock with Host.Run (seconds), Host.Frame (one frame) or Until (a
 * condition with a time limit in seconds). It then asserts on x positions, health, experience,
 * tags, animator states and objects found by name or tag. Inside one test a new scene is built by
 * Play.Fresh, Stage.World and Stage.Heroes, or by Stage.Solo, before the next group of checks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class EnemyTests
{
	[Fact]
	public void EnemyChasesSwingsAndIsBlockedByAFacingShield()
	{
		var (one, sound) = Stage.Solo();
		var ai = Stage.Enemy(5, 0, typeof(EnemyAI)).GetComponent<EnemyAI>();
		var health = one.GetComponent<PlayerHeath>();
		Host.Run(1);
		// Starting at x = 5, the enemy has closed about 1 in the first second; the range allows
		// for frame rounding.
		Assert.InRange(X(ai), 3.9f, 4.1f);
		Assert.True(Stage.Playing(ai.gameObject, "WALK"));
		// The enemy must have been reparented under the object named ENTIRE SHIP.
		Assert.Same(GameObject.Find("ENTIRE SHIP").transform, ai.transform.parent);
		ai.SendMessage("StrongDamage");
		Assert.True(Stage.Playing(ai.gameObject, "DAMAGE"));

		// Health going from 12 to 10 is one hit of 2. The enemy stops about 1.5 from the hero, and
		// the hero is pushed to x = -0.5.
		Until(() => health.health < 12, 5);
		Assert.Equal(10, health.health);
		Assert.InRange(X(ai), 1.4f, 1.6f);
		Assert.True(ai.frontAttack);
		Assert.True(Stage.Playing(ai.gameObject, "ATTACK1") || Stage.Playing(ai.gameObject, "ATTACK2"));
		Assert.Equal(-0.5f, X(one), 2);

		// The hero faces the enemy behind a raised shield: knocked back, blocked, unhurt.
		Host.SetAxis("L2", 1);
		// With the shield raised through axis L2, a block must push the hero at least 0.4 further
		// left than -0.5, while health stays at 10.
		Until(() => X(one) < -0.9f, 5);
		Assert.Equal(10, health.health);
		Assert.StartsWith("Block", Play.Last(sound));

		// Two heroes: the nearer is chased, harder while both live.
		Play.Fresh();
		Stage.World();
		var (first, two) = Stage.Heroes(2, 1);
		one = first;
		two.transform.position = new Vector3(3, 0, 0);
		ai = Stage.Enemy(6, 0, typeof(EnemyAI)).GetComponent<EnemyAI>();
		var far = Stage.Enemy(250, 0, typeof(EnemyAI)).GetComponent<EnemyAI>();
		Host.Run(0.2f);
		Assert.Same(two.transform, ai.target);
		// The enemy at x = 250 also picks hero two, which stands at x = 3, so the choice goes by
		// distance however far away the enemy is.
		Assert.Same(two.transform, far.target);
		// No script may have logged an error through Host during these frames.
		Assert.Empty(Host.errors);
		Assert.Equal((1.5f, 3f), (ai.speed, ai.damage));
		// The nearer one is chased each frame, even when it was once farther than the other.
		two.transform.position = new Vector3(-10, 0, 0);
		Host.Frame();
		Assert.Same(one.transform, ai.target);
		two.transform.position = new Vector3(3, 0, 0);
		Host.Frame();
		Assert.Same(two.transform, ai.target);
		var health2 = two.GetComponent<PlayerHeath2>();
		Until(() => health2.health < 12, 5);
		// 12 - 3 = 9: one hit at the two-hero damage of 3.
		Assert.Equal(9, health2.health);
		// 20 is more than the 12 that hero two started with; afterwards the target must switch
		// back to hero one.
		two.SendMessage("ApplyDamage", 20);
		Host.Run(0.1f);
		Assert.Same(one.transform, ai.target);
		Assert.Equal((1f, 2f), (ai.speed, ai.damage));

		// A ranged enemy fires once when the hero is within 8.
		(one, _) = Stage.Solo();
		GameObject shooter = Stage.Enemy(6, 0, typeof(EnemyAI));
		ai = shooter.GetComponent<EnemyAI>();
		// With rangedPercentage at 1, the enemy at x = 6 must choose to shoot rather than walk in.
		ai.rangedPercentage = 1;
		ai.shootForce = 50000;
		ai.myMuzzle = shooter.transform;
		// The prefab is tagged Shot, so FindWithTag and FindGameObjectsWithTag can count the fired
		// bullets.
		ai.bulletPrefab = Stage.Prefab("Shot", "Shot", typeof(BoxCollider), typeof(Rigidbody));
		Host.Run(0.1f);
		Assert.True(Stage.Playing(shooter, "RANGED"));
		Host.Run(0.6f);
		var shot = GameObject.FindWithTag("Shot");
		Assert.True(shot.GetComponent<Rigidbody>().velocity.x < 0);
		Host.Run(2);
		// About 2.7 seconds after the first shot there is still exactly one Shot object, so the
		// enemy fired only once.
		Assert.Single(GameObject.FindGameObjectsWithTag("Shot"));
	}

	[Fact]
	public void EnemiesLoseTheHittersDamageDieAndRewardTheLastHitter()
	{
		Play.Fresh();
		Stage.World();
		var (one, two) = Stage.Heroes(2, 1);
		var minion = Stage.Enemy(1.2f, 0, typeof(Health)).GetComponent<Health>();
		var boss = Stage.Enemy(1.2f, 3, typeof(Health)).GetComponent<Health>();
		boss.boss = true;
		var bar = Play.Make("Bar", typeof(Scrollbar), typeof(BossHealthbar)).GetComponent<BossHealthbar>();
		bar.targetScript = boss;
		Play.Wire(bar);
		Host.Run(0.2f);
		// The boss reads 45 health and the minion 30 experience, which is 20 times 1.5; the bar
		// starts full at 1.
		Assert.Equal(45, boss.health);
		Assert.Equal(20 * 1.5f, minion.expAmount);
		Assert.Equal(1, bar.Healthbar.size);

		// One Slash takes 3 from the minion (27) and knocks it from x = 1.2 to 1.45.
		Play.Press("Slash");
		Assert.Equal(27, minion.health);
		Assert.Equal(1.45f, X(minion), 3);
		// Although 99 is passed, PistolDamage still takes only 3: 27 to 24.
		minion.SendMessage("PistolDamage", 99);
		Assert.Equal(24, minion.health);
		// The last hits come through the "2" messages, so the kill's 30 experience goes to hero
		// two and hero one keeps 0.
		for (int i = 0; i < 5; i++) minion.SendMessage("StrongDamage2", 1);
		Host.Frame();
		Assert.Equal("Dead", minion.tag);
		Assert.True(minion.animator.GetBool("Death"));
		Host.Run(0.25f);
		Assert.True(Stage.Playing(minion.gameObject, "DEATH"));
		Assert.Equal((0f, 30f), (one.GetComponent<Experience>().experience, two.GetComponent<Experience2>().experience));
		Assert.False(minion.GetComponent<BoxCollider>().enabled);
		// The body must still exist 10.25 seconds after death and be gone by 10.85 seconds.
		Host.Run(10);
		Assert.True(minion != null);
		Host.Run(0.6f);
		Assert.True(minion == null);

		boss.SendMessage("StrongDamage", 1);
		Host.Frame();
		// StrongDamage costs the boss 4: 41 of 45.
		Assert.Equal(41f / 45f, bar.Healthbar.size, 3);
		for (int i = 0; i < 11; i++) boss.SendMessage("LightDamage2", 1);
		Host.Run(0.3f);
		// The boss kill adds 20 to each hero: hero one goes from 0 to 20 and hero two from 30 to
		// 50.
		Assert.Equal((20f, 50f), (one.GetComponent<Experience>().experience, two.GetComponent<Experience2>().experience));
		Host.Run(11);
		// Unlike the minion, the boss is still there more than 11 seconds after its death.
		Assert.True(boss != null);

		// The golem works the same way for its own bar.
		var golem = Stage.Enemy(1.2f, 0, typeof(GolemHealth)).GetComponent<GolemHealth>();
		var golemBar = Play.Make("GolemBar", typeof(Scrollbar), typeof(GolemBar)).GetComponent<GolemBar>();
		golemBar.targetScript = golem;
		Play.Wire(golemBar);
		// Health is set to 9 before the first frames, and the bar is expected to scale against 9:
		// a 3-point LightDamage leaves 6/9.
		golem.health = 9;
		Host.Run(0.2f);
		Assert.Equal(30, golem.expAmount);
		golem.SendMessage("LightDamage", 1);
		Host.Frame();
		Assert.Equal(6, golem.health);
		Assert.Equal(6f / 9f, golemBar.Healthbar.size, 3);
		golem.SendMessage("StrongDamage", 1);
		golem.SendMessage("LightDamage2", 1);
		Host.Run(0.3f);
		Assert.Equal("Dead", golem.tag);
		// The golem's 30 experience goes to hero two, on top of its earlier 50.
		Assert.Equal(50f + 30f, two.GetComponent<Experience2>().experience);
	}

	[Fact]
	public void HitNumbersShowTheHittersDamageAndTheEnemyFlashes()
	{
		Play.Fresh();
		Stage.World();
		var (one, two) = Stage.Heroes(2, 1);
		GameObject enemy = Stage.Enemy(1.2f, 0, typeof(HitDamage));
		var hits = enemy.GetComponent<HitDamage>();
		foreach (var (name, field) in new[] { ("3", "three"), ("4", "four"), ("5", "five") })
		{
			var number = Stage.Prefab(name, "Untagged", typeof(HitNumber)).GetComponent<HitNumber>();
			number.timer = 0.5f;
			// The numbers are assigned by reflection into the public fields three, four and five,
			// so each prefab's name shows which field spawned it.
			typeof(HitDamage).GetField(field).SetValue(hits, number.gameObject);
		}
		Host.Run(0.2f);
		enemy.SendMessage("HitDamage1", 1);
		Host.Run(0.05f);
		// The number is not there at 0.05 seconds but appears by 0.15, at the enemy's x with z
		// raised to 1.5.
		Assert.Null(GameObject.Find("3(Clone)"));
		Host.Run(0.1f);
		Assert.Equal(new Vector3(1.2f, 0, 1.5f), GameObject.Find("3(Clone)").transform.position);
		enemy.SendMessage("HitDamage22", 1);
		Host.Run(0.15f);
		// HitDamage22 must spawn the prefab stored in field five.
		Assert.NotNull(GameObject.Find("5(Clone)"));
		Host.Run(0.45f);
		// About 0.7 seconds after it appeared, past its 0.5 timer, the "3" number is gone.
		Assert.Null(GameObject.Find("3(Clone)"));

		enemy.SendMessage("Flash");
		Host.Run(0.1f);
		Assert.NotEqual(Color.white, hits.spriteRenderer.color);
		Host.Run(0.15f);
		// Flash tints the sprite, and by 0.25 seconds the tint is back to white.
		Assert.Equal(Color.white, hits.spriteRenderer.color);
	}

	[Fact]
	public void BulletsHitEnemiesAndPlayersAndEndOnTime()
	{
		Play.Fresh();
		Stage.World();
		var (one, two) = Stage.Heroes(2, 1);
		one.GetComponent<Attack>().bulletPrefab = Stage.Prefab("Bullet", "Bullet", typeof(BoxCollider), typeof(Rigidbody), typeof(Bullet1));
		two.GetComponent<Attack2>().bulletPrefab = Stage.Prefab("Bullet2", "Bullet2", typeof(BoxCollider), typeof(Rigidbody), typeof(bullet2));
		var enemy = Stage.Enemy(3, 0, typeof(Health), typeof(BulletAlter)).GetComponent<Health>();
		var enemy2 = Stage.Enemy(3, 3, typeof(Health), typeof(BulletDetection)).GetComponent<Health>();
		// Boxes 3 tall reach 1.5 above and below each enemy's centre.
		enemy.GetComponent<BoxCollider>().size = enemy2.GetComponent<BoxCollider>().size = new Vector3(1, 3, 1);
		// Physics sends OnTriggerEnter when either box is a trigger and OnCollisionEnter
		// otherwise, so enemy2 is hit by trigger and enemy by collision.
		enemy2.GetComponent<BoxCollider>().isTrigger = true;
		Host.Run(0.2f);
		Play.Press("Shoot");
		Play.Press("Shoot2");
		Host.Run(0.5f);
		Assert.Equal(30 - 3, enemy.health);
		Assert.Equal(30 - 3, enemy2.health);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
		// Both bullets must be destroyed on impact, each after taking 3 from 30.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet2"));

		// A hero bullet keeps the hero's depth, ends on anything but an enemy, or after 0.25 s.
		var bullet = (Transform)Object.Instantiate(one.GetComponent<Attack>().bulletPrefab, new Vector3(-5, 1, 2), Quaternion.identity);
		Host.Run(0.1f);
		// Spawned at z = 2, the bullet must be pulled to z = 0 within 0.1 seconds.
		Assert.Equal(0, bullet.position.z);
		Host.Run(0.2f);
		// With nothing to hit, the bullet is gone by 0.3 seconds, past its 0.25 limit.
		Assert.True(bullet == null);
		var wall = Play.Make("Wall", typeof(BoxCollider));
		wall.transform.position = new Vector3(-5, 1, 0);
		// The bullet spawns inside the wall's box; two frames are allowed for the overlap to be
		// reported and handled.
		bullet = (Transform)Object.Instantiate(one.GetComponent<Attack>().bulletPrefab, new Vector3(-5, 1, 0), Quaternion.identity);
		Host.Frame();
		Host.Frame();
		Assert.True(bullet == null);

		// An enemy bullet faces its travel, hurts the hero it hits, and is gone in time if it misses.
		Transform shot = Stage.Prefab("Shot", "Untagged", typeof(BoxCollider), typeof(Rigidbody), typeof(EnmBullet));
		var aimed = ((Transform)Object.Instantiate(shot, new Vector3(1.8f, 0, 0), Quaternion.identity)).GetComponent<EnmBullet>();
		aimed.projectile = aimed.transform;
		aimed.damage = 4;
		aimed.left = new Vector3(-1, 1, 1);
		aimed.GetComponent<Rigidbody>().velocity = new Vector3(-10, 0, 0);
		// Placed at z = 20, far from every hero, so it can only end on its 1-second bulletTimer:
		// alive at 0.5 seconds and gone by 1.1.
		var missed = ((Transform)Object.Instantiate(shot, new Vector3(4, 0, 20), Quaternion.identity)).GetComponent<EnmBullet>();
		missed.projectile = missed.transform;
		missed.bulletTimer = 1;
		Host.Run(0.1f);
		Assert.Equal(-1, aimed.transform.localScale.x);
		Host.Run(0.4f);
		Assert.True(aimed == null);
		// Hero one loses the aimed shot's damage of 4.
		Assert.Equal(12 - 4, one.GetComponent<PlayerHeath>().health);
		Assert.True(missed != null);
		Host.Run(0.6f);
		Assert.True(missed == null);
	}

	[Fact]
	public void SpawnersBringEnemiesAndCannonballs()
	{
		// Both heroes reaching it in the same frame, then one hero: one enemy at each place it sets.
		Transform minion = null;
		foreach (float players in new[] { 2f, 1f })
		{
			Play.Fresh();
			Stage.World();
			var (one, two) = Stage.Heroes(players, 1);
			// On the one-hero pass the second hero is deactivated, so only hero one can reach the
			// spawner.
			two.SetActive(players == 2);
			minion = Stage.Prefab("Minion", "Enemy");
			Camera.main.GetComponent<Camera1>().enabled = false;
			var spawner = Play.Make("Spawner", typeof(Spawner)).GetComponent<Spawner>();
			spawner.transform.position = new Vector3(3, 0, 0);
			spawner.Enemy = minion;
			spawner.front = spawner.back = true;
			Host.Run(0.5f);
			// Until a hero comes near, nothing spawns.
			Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
			one.transform.position = new Vector3(2.1f, 0, 0);
			two.transform.position = new Vector3(2.1f, 0, 3);
			Host.Frame();
			Host.Frame();
			// Within two frames the spawner has destroyed itself, leaving exactly one enemy at x =
			// -9 and one at 9, even when both heroes arrived in the same frame.
			Assert.True(spawner == null);
			float[] xs = System.Array.ConvertAll(GameObject.FindGameObjectsWithTag("Enemy"), e => e.transform.position.x);
			Assert.Equal(new[] { -9f, 9f }, xs);
		}

		// The boss spawner: a cannonball falls, strikes, fades and goes; an enemy on its own timer.
		var cannon = Host.Prefab(new GameObject("Cannon"));
		var ball = new GameObject("Ball", typeof(SpriteRenderer), typeof(Aerial)) { tag = "CannonBall" };
		ball.transform.parent = cannon.transform;
		ball.transform.localRotation = Quaternion.Euler(90, 0, 0);
		ball.transform.localPosition = new Vector3(0, 0, 2);
		var aerial = ball.GetComponent<Aerial>();
		aerial.speed = 4;
		aerial.shadow = new GameObject("Shadow");
		aerial.hitBox = new GameObject("HitBox", typeof(BoxCollider));
		aerial.shadow.transform.parent = aerial.hitBox.transform.parent = cannon.transform;
		var boss = Play.Make("BossSpawner", typeof(BossSpawner)).GetComponent<BossSpawner>();
		boss.Aerial = cannon.transform;
		boss.Enemy = minion;
		boss.xPosition1 = boss.xPosition2 = 5;
		boss.aerialTimer = 0.5f;
		boss.enemyTimer = 1;
		boss.leftOnly = true;
		boss.damage = 4;
		Host.Run(0.55f);
		var fallen = GameObject.Find("Cannon(Clone)");
		// Both x positions are 5, so the cannon clone lands at a fixed point.
		Assert.Equal(new Vector3(5, 0.8f, 0), fallen.transform.position);
		aerial = fallen.transform.GetChild(0).GetComponent<Aerial>();
		// The boss spawner's damage of 4 must be handed to the ball.
		Assert.Equal(4, aerial.aerialDamage);
		Host.Run(0.3f);
		Assert.True(aerial.transform.position.z < 2);
		Until(() => aerial.hitBox.activeSelf, 1);
		// 3 enemies: the two left from the last spawner pass, plus one that the boss spawner made
		// on its 1-second enemyTimer.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Host.Run(0.2f);
		Assert.True(aerial.finalPos && !aerial.shadow.activeSelf);
		// After the strike the shadow is hidden and the sprite's alpha is falling.
		Assert.True(aerial.GetComponent<SpriteRenderer>().color.a < 1);
		Host.Run(2);
		Assert.True(fallen == null);

		var marker = Play.Make("Pause");
		marker.tag = "Pause";
		marker.transform.position = new Vector3(10, 0, 0);
		var pup = Play.Make("Pup", typeof(PupSpawn));
		Host.Frame();
		// One frame after the marker tagged Pause is placed at x = 10, the pup must stand at x =
		// 15.
		Assert.Equal(15, pup.transform.position.x);
	}
}
