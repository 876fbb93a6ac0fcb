/*
 * Drives the two heroes' components through simulated frames, axes, keys and sent messages,
 * checking movement, facing, looks, attacks, dodges, shields, health and experience. Every test
 * begins with Play.Fresh(), then builds heroes through Stage and advances time with Host.Run or
 * Host.Frame before asserting. Timed assertions therefore depend on the order of input changes and
 * run lengths inside each test. Target and Hit are shared helpers for the attack test: one places
 * a tagged enemy with Health, the other presses a button and waits 0.4 s.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class HeroTests
{
	[Fact]
	public void BothHeroesWalkRunAndSlowBehindTheShield()
	{
		Play.Fresh();
		Stage.Sounds();
		var (one, two) = Stage.Heroes(2, 1);
		var walk1 = one.GetComponent<movement>();
		var walk2 = two.GetComponent<movement2>();
		var bar1 = Play.Make("Sprintbar", typeof(Scrollbar), typeof(Sprintbar)).GetComponent<Sprintbar>();
		var bar2 = Play.Make("Sprintbar2", typeof(Scrollbar), typeof(Sprintbar2)).GetComponent<Sprintbar2>();
		bar1.targetScript = walk1;
		bar2.targetScript = walk2;
		Play.Wire(bar1);
		Play.Wire(bar2);
		Host.Run(0.2f);
		// Hero one walks at 2.6 and runs at 4.1; hero two is 0.1 slower on both.
		Assert.Equal((2.6f, 4.1f), (walk1.walk, walk1.run));
		Assert.Equal((2.5f, 4.0f), (walk2.walk, walk2.run));
		Assert.True(Stage.Playing(one, "IDLE"));

		Host.SetAxis("Horizontal", 1);
		Host.SetAxis("Horizontal2", -1);
		Host.Run(0.1f);
		// The 0.1 s run first lets the walk start, so the one-second window below measures steady
		// speed only.
		float x1 = X(one), x2 = X(two);
		Host.Run(1);
		// At 2.6 units per second, one second moves about 2.6 units; the precision of 1 allows
		// small frame drift.
		Assert.Equal(2.6f, X(one) - x1, 1);
		Assert.Equal(-2.5f, X(two) - x2, 1);
		Assert.True(Stage.Playing(one, "WALK") && Stage.Playing(two, "WALK"));

		Host.SetAxis("R2", 1);
		Host.SetKey(KeyCode.LeftShift, true);
		Host.Run(0.2f);
		x1 = X(one);
		Host.Run(0.2f);
		// Running for 0.2 s at 4.1 per second covers 0.82 units.
		Assert.Equal(4.1f * 0.2f, X(one) - x1, 1);
		// After about 0.4 s of sprinting, the sprint value has dropped from 100 into the 78 to 82
		// band.
		Assert.InRange(walk1.sprint, 78, 82);
		Assert.InRange(walk2.sprint, 78, 82);
		Assert.True(walk1.running && Stage.Playing(one, "RUN") && Stage.Playing(two, "RUN"));
		Assert.True(walk1.sprintBar.activeSelf && walk2.sprintBar.activeSelf);
		// Each bar's size is sprint divided by 100, so a sprint of 80 shows as 0.8.
		Assert.Equal(walk1.sprint / 100, bar1.se.size);
		Assert.Equal(walk2.sprint / 100, bar2.Sprintbar.size);
		Host.SetAxis("R2", 0);
		Host.SetKey(KeyCode.LeftShift, false);
		Host.Run(0.5f);
		// Half a second after release, the sprint is back at 100 and both bars are hidden again.
		Assert.Equal(100, walk1.sprint);
		Assert.False(walk1.sprintBar.activeSelf || walk2.sprintBar.activeSelf);

		Host.SetAxis("L2", 1);
		Host.SetKey(KeyCode.Space, true);
		Host.Run(0.1f);
		// Holding the shield inputs (L2 and Space) cuts both heroes' speed to 0.2 and plays
		// BLOCKSTEP while moving.
		Assert.Equal(0.2f, walk1.speed);
		Assert.Equal(0.2f, walk2.speed);
		Assert.True(Stage.Playing(one, "BLOCKSTEP") && Stage.Playing(two, "BLOCKSTEP"));
		Host.SetAxis("Horizontal", 0);
		// Hero one's horizontal axis is zeroed here, so after one frame it switches to BLOCKSTILL.
		Host.Frame();
		Assert.True(Stage.Playing(one, "BLOCKSTILL"));
	}

	[Fact]
	public void HeroesTurnWithTheStickAndShowTheChosenLooks()
	{
		Play.Fresh();
		Stage.Save(2, 1);
		PlayerPrefs.SetFloat("player1", 3);
		GameObject one = Stage.Hero("Player", typeof(Flip)), two = Stage.Hero("Player2", typeof(Flip2));
		var flip1 = one.GetComponent<Flip>();
		var flip2 = two.GetComponent<Flip2>();
		flip1.Hero1 = flip2.Hero1 = new RuntimeAnimatorController("Hero1");
		flip1.Hero2 = flip2.Hero2 = new RuntimeAnimatorController("Hero2");
		flip1.Hero3 = flip2.Hero3 = new RuntimeAnimatorController("Hero3");
		Host.Frame();
		Assert.Equal("Hero3", one.GetComponent<Animator>().runtimeAnimatorController.name);
		Assert.Equal("Hero2", two.GetComponent<Animator>().runtimeAnimatorController.name);

		Host.SetAxis("Horizontal", -1);
		Host.SetAxis("Horizontal2", -0.5f);
		Host.Frame();
		// Facing left is shown by a negative x scale of -0.8. Hero two's half tilt of -0.5 leaves
		// it facing right at 0.8.
		Assert.Equal((-0.8f, false), (one.transform.localScale.x, flip1.facingRight));
		Assert.Equal((0.8f, true), (two.transform.localScale.x, flip2.facingRight));
		// While paused, a full left tilt does not turn hero two. After resume, the same input
		// does.
		two.SendMessage("pause");
		Host.SetAxis("Horizontal2", -1);
		Host.Frame();
		Assert.True(flip2.facingRight);
		two.SendMessage("resume");
		Host.Frame();
		Assert.False(flip2.facingRight);
		// With Dead set on its Animator, hero one ignores a right tilt and stays facing left.
		one.GetComponent<Animator>().SetBool("Dead", true);
		Host.SetAxis("Horizontal", 1);
		Host.Frame();
		Assert.False(flip1.facingRight);

		var face = Play.Wire(Play.Make("Face", typeof(Face)).GetComponent<Face>());
		var face2 = Play.Wire(Play.Make("Face2", typeof(Face)).GetComponent<Face>());
		face2.player1 = false;
		// With firstPlayer set to 2, mark2 starts at x 4. After one frame mark1 sits at 4.01 and
		// mark2 at 0.
		PlayerPrefs.SetFloat("firstPlayer", 2);
		var mark1 = Play.Make("Mark1", typeof(Face1));
		var mark2 = Play.Make("Mark2", typeof(Face2));
		mark2.transform.position = new Vector3(4, 0, 0);
		Host.Frame();
		// face keeps its default player1 flag and shows Face3 from the "player1" value. face2 has
		// player1 false and shows Face2.
		Assert.True(face.Face3.activeSelf && !face.Face1.activeSelf && !face.Face2.activeSelf);
		Assert.True(face2.Face2.activeSelf && !face2.Face3.activeSelf);
		Assert.Equal((4.01f, 0f), (X(mark1), X(mark2)));

		PlayerPrefs.SetFloat("players", 1);
		var coop = Play.Make("Coop", typeof(CoopController)).GetComponent<CoopController>();
		coop.Hero1 = one;
		coop.Hero2 = two;
		Play.Wire(coop, false);
		Host.Frame();
		Assert.False(one.activeSelf || coop.Player1Bars.activeSelf || coop.Player1Excl.activeSelf);
		Assert.True(two.activeSelf && coop.Player2Bars.activeSelf && coop.Player2Excl.activeSelf);
	}

	/// <summary>
	/// Places a BoxCollider enemy tagged "Enemy" at (x, 0, z) and returns its Health, so tests can
	/// set and read its health directly.
	/// </summary>
	static Health Target(float x, float z)
	{
		var enemy = Play.Make("Enemy", typeof(BoxCollider), typeof(Animator), typeof(Health));
		enemy.tag = "Enemy";
		enemy.transform.position = new Vector3(x, 0, z);
		return enemy.GetComponent<Health>();
	}

	/// <summary>
	/// Presses the button and then lets 0.4 s pass, long enough for the swing to land before the
	/// next input.
	/// </summary>
	static void Hit(string button)
	{
		Play.Press(button);
		Host.Run(0.4f);
	}

	[Fact]
	public void HeroesSlashStabAndShootWithDamageFromTheirSkills()
	{
		Play.Fresh();
		AudioSource sound = Stage.Sounds();
		var (one, two) = Stage.Heroes(2, 1);
		Health enemy1 = Target(1.2f, 0), enemy2 = Target(1.2f, 3);
		enemy1.health = enemy2.health = 100;
		var attack1 = one.GetComponent<Attack>();
		var attack2 = two.GetComponent<Attack2>();
		Host.Run(0.2f);
		// Skill values read after 0.2 s are (light, strong, pistol): (3, 4, 3) for hero one and
		// (4, 5, 3) for hero two.
		Assert.Equal((3, 4, 3), (attack1.LightHit, attack1.StrongHit, attack1.PistolHit));
		Assert.Equal((4, 5, 3), (attack2.LightHit, attack2.StrongHit, attack2.PistolHit));

		// Two light hits, then the third chained hit is strong.
		Play.Press("Slash");
		Assert.True(Stage.Playing(one, "SLASH"));
		Assert.StartsWith("Hit", Play.Last(sound));
		Host.Run(0.4f);
		Hit("Slash");
		Play.Press("Slash");
		Assert.True(Stage.Playing(one, "COMBO"));
		Host.Run(0.4f);
		// Two light hits of 3 and a strong combo hit of 4 take enemy1 from 100 to 90.
		Assert.Equal(100 - 3 - 3 - 4, enemy1.health);
		Hit("Stab");
		// The stab deals hero one's strong damage of 4, giving 86.
		Assert.Equal(90 - 4, enemy1.health);
		Host.Run(2);
		Hit("Slash2");
		// enemy2 sits at z 3 and takes hero two's light hit of 4. After the tilt to -1, the next
		// Slash2 only swings and misses.
		Assert.Equal(96, enemy2.health);
		Play.Tilt("Horizontal2", -1);
		Hit("Slash2");
		Assert.StartsWith("Swing", Play.Last(sound));
		Assert.Equal(96, enemy2.health);

		// The pistol needs a full bar, fires the facing way and refills with one Reload sound.
		Host.Run(1);
		Play.Press("Shoot");
		Host.Run(0.3f);
		// No bullet exists 0.3 s after Shoot, but one exists by 0.4 s, moving toward positive x.
		Assert.Null(GameObject.Find("Bullet(Clone)"));
		Host.Run(0.1f);
		var bullet = GameObject.Find("Bullet(Clone)");
		Assert.True(bullet.GetComponent<Rigidbody>().velocity.x > 0);
		Assert.Equal("Shoot1", Play.Last(sound));
		// Firing drains the shoot bar to 10 or less. A press one second later adds no second
		// bullet.
		Assert.InRange(attack1.shootbar, 0, 10);
		Host.Run(1);
		Play.Press("Shoot");
		Host.Run(0.5f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
		Host.Run(6);
		Assert.StartsWith("Reload", Play.Last(sound));

		// Rum and pistol powerups, with their tints.
		one.SendMessage("attackPowerup");
		one.SendMessage("StrengthPowerup");
		two.SendMessage("pistolPowerup");
		two.SendMessage("PistolPowerup");
		Host.Frame();
		// The rum boost multiplies light damage by 30 (3 × 30 = 90), and the pistol powerup
		// triples reload (0.3 × 3 = 0.9). Both tint the sprites.
		Assert.Equal(90, attack1.LightHit);
		Assert.Equal(0.9f, attack2.shootreload);
		Assert.NotEqual(Color.white, one.GetComponent<SpriteRenderer>().color);
		Assert.NotEqual(Color.white, two.GetComponent<SpriteRenderer>().color);
		// After 6.3 s both boosts have ended and hero one's tint is back to white.
		Host.Run(6.3f);
		Assert.Equal(3, attack1.LightHit);
		Assert.Equal(0.3f, attack2.shootreload);
		Assert.Equal(Color.white, one.GetComponent<SpriteRenderer>().color);

		// A second rum before the first runs out keeps the boost, once, until the second runs out.
		for (int i = 0; i < 2; i++)
		{
			one.SendMessage("attackPowerup");
			two.SendMessage("attackPowerup");
			Host.Run(3);
		}
		Host.Run(0.3f);
		Assert.Equal((3 * 30, 4 * 30), (attack1.LightHit, attack2.LightHit));
		Host.Run(3);
		Assert.Equal((3, 4), (attack1.LightHit, attack2.LightHit));
	}

	[Fact]
	public void DodgeRollsSixStepsAndKnocksBack()
	{
		Play.Fresh();
		Stage.Save(2, 1);
		GameObject one = Stage.Hero("Player", typeof(Dodge)), two = Stage.Hero("Player2", typeof(Dodge2));
		var dodge1 = one.GetComponent<Dodge>();
		var dodge2 = two.GetComponent<Dodge2>();
		dodge1.distance = dodge2.distance = 0.25f;
		dodge1.timer = dodge2.timer = 0.05f;
		dodge1.knockDistance = dodge2.knockDistance = 0.5f;
		Host.Frame();
		Host.SetAxis("Horizontal", -1);
		Host.SetAxis("Horizontal2", 1);
		Play.Press("Roll");
		Play.Press("Roll2");
		Assert.True(Stage.Playing(one, "ROLLF") && one.GetComponent<Animator>().GetBool("Attacking"));
		// canRoll stays false and Attacking stays true during the roll, and both are cleared by
		// 0.8 s.
		Assert.False(dodge1.canRoll);
		Host.Run(0.6f);
		Assert.Equal(-1.5f, X(one), 3);
		Assert.Equal(1.5f, X(two), 3);
		Host.Run(0.2f);
		Assert.False(one.GetComponent<Animator>().GetBool("Attacking"));
		Assert.True(dodge1.canRoll);

		one.SendMessage("knockright");
		two.SendMessage("knockleft");
		// The knocks take effect in the same call: -1.5 moves right by 0.5 to -1, and 1.5 moves
		// left by 0.5 to 1.
		Assert.Equal((-1f, 1f), (X(one), X(two)));
		one.SendMessage("shortleft");
		two.SendMessage("farleft");
		Host.Run(1);
		// shortleft moves hero one 1.5 left (-1 to -2.5), and farleft moves hero two 3 left (1 to
		// -2).
		Assert.Equal(-2.5f, X(one), 3);
		Assert.Equal(-2f, X(two), 3);
	}

	[Fact]
	public void ShieldRaisesOnTheFacingSideAndBreaks()
	{
		Play.Fresh();
		Stage.Save(2, 1);
		var (one, two) = Stage.Heroes(2, 1);
		var shield1 = one.GetComponent<Shield>();
		var shield2 = two.GetComponent<Shield2>();
		Host.Frame();
		Host.SetAxis("L2", 1);
		Host.Run(0.1f);
		// L2 raises only hero one's shield. Since it faces right, the right-side prefab is made
		// and parented to it.
		GameObject[] shields = GameObject.FindGameObjectsWithTag("Shield");
		Assert.Single(shields);
		Assert.Equal("Shield right(Clone)", shields[0].name);
		Assert.Same(one.transform, shields[0].transform.parent);
		Assert.True(shield1.shieldOn);

		// One frame of left tilt turns hero two. Space then raises its shield on the left side as
		// the second tagged object.
		Host.SetAxis("Horizontal2", -1);
		Host.Frame();
		Host.SetAxis("Horizontal2", 0);
		Host.SetKey(KeyCode.Space, true);
		Host.Frame();
		Assert.Equal("Shield left(Clone)", GameObject.FindGameObjectsWithTag("Shield")[1].name);

		// A break takes only that hero's shield.
		two.SendMessage("shieldBreak");
		Host.Frame();
		Assert.Same(one.transform, Assert.Single(GameObject.FindGameObjectsWithTag("Shield")).transform.parent);
		Assert.True(shield2.shieldIndicator.activeSelf && shield2.broken && !shield2.shieldOn);
		// After a break, no new shield appears at 3.8 s. By 4.1 s the indicator is off and both
		// shields exist again.
		Host.Run(3.8f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Shield"));
		Host.Run(0.3f);
		Assert.False(shield2.shieldIndicator.activeSelf);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Shield").Length);
		one.SendMessage("shieldBreak");
		Host.Frame();
		Assert.Same(two.transform, Assert.Single(GameObject.FindGameObjectsWithTag("Shield")).transform.parent);
	}

	[Fact]
	public void HealthTakesDamageHealsAndEndsTheGameWhenAllAreDown()
	{
		Play.Fresh();
		AudioSource sound = Stage.Sounds();
		var (one, two) = Stage.Heroes(2, 1);
		PlayerPrefs.SetFloat("player2", 3);
		var health1 = one.GetComponent<PlayerHeath>();
		var health2 = two.GetComponent<PlayerHeath2>();
		var bar = Play.Make("Healthbar", typeof(Scrollbar), typeof(Healthbar)).GetComponent<Healthbar>();
		bar.targetScript = health1;
		bar.targetScript2 = one.GetComponent<Attack>();
		bar.Reloadbar = Play.Make("Reload", typeof(Scrollbar)).GetComponent<Scrollbar>();
		Play.Wire(bar);
		Host.Run(0.2f);
		// Hero one starts at 12 of 12 health with a full bar. Hero two's maximum is 10.
		Assert.Equal((12, 12), (health1.maxhealth, health1.health));
		Assert.Equal(10, health2.maxhealth);
		Assert.Equal(1, bar.rr.size);

		one.SendMessage("ApplyDamage", 9);
		// Taking 9 from 12 leaves 3, which also shows the low-health marker once the 0.15 s flinch
		// has ended.
		Assert.Equal(3, health1.health);
		Assert.True(Stage.Playing(one, "DAMAGE") && one.GetComponent<Animator>().GetBool("Flinch"));
		Assert.StartsWith("Hit", Play.Last(sound));
		Host.Run(0.15f);
		Assert.False(one.GetComponent<Animator>().GetBool("Flinch"));
		Assert.True(health1.lowHealth.activeSelf);
		// 3 of 12 is 0.25; the bar reads 0.1 below that, 0.15.
		Assert.Equal(0.25f - 0.1f, bar.rr.size, 3);
		one.SendMessage("healthPowerup");
		Host.Frame();
		// In a two-player game the health powerup restores the full 12.
		Assert.Equal(12, health1.health);
		Assert.False(health1.lowHealth.activeSelf);

		// One hero down: the game goes on; both down: the next screen.
		one.SendMessage("ApplyDamage", 20);
		Host.Run(6);
		Assert.True(Stage.Playing(one, "DEATH") && !one.GetComponent<CharacterController>().enabled);
		Assert.False(bar.fill.activeSelf);
		Assert.Empty(Host.loadedScenes);
		two.SendMessage("ApplyDamage", 20);
		Host.Run(1.6f);
		Assert.True(health2.youDied.activeSelf);
		Host.Run(4);
		Assert.Equal("LevelSelect", Play.Scene);

		// One player with points to spend: half a heal, then the upgrade screen.
		(one, _) = Stage.Solo();
		PlayerPrefs.SetFloat("skillPoints1", 4);
		health1 = one.GetComponent<PlayerHeath>();
		var saves = one.AddComponent<Probe>();
		Host.Run(0.2f);
		one.SendMessage("ApplyDamage", 10);
		one.SendMessage("healthPowerup");
		// In solo play, a 10-point hit leaves 2 and the powerup adds half the maximum of 12,
		// giving 8.
		Assert.Equal(2 + 6, health1.health);
		one.SendMessage("ApplyDamage", 10);
		Host.Run(5.1f);
		// The solo death keeps the 4 skill points, goes to Upgrade, and the Probe records one
		// save.
		Assert.Equal(4, PlayerPrefs.GetFloat("skillPoints1"));
		Assert.Equal("Upgrade", Play.Scene);
		Assert.Equal(1, saves.saves);
	}

	[Fact]
	public void ExperienceLevelsUpAndRebuildsTheHero()
	{
		Play.Fresh();
		AudioSource sound = Stage.Sounds();
		var (one, two) = Stage.Heroes(2, 1);
		var exp1 = one.GetComponent<Experience>();
		var exp2 = two.GetComponent<Experience2>();
		var expBar = Play.Make("ExpBar", typeof(Scrollbar), typeof(ExpBar)).GetComponent<ExpBar>();
		expBar.targetScript = exp1;
		Play.Wire(expBar);
		var number = Play.Wire(Play.Make("Level", typeof(LevelNumber)).GetComponent<LevelNumber>());
		var points = Play.Wire(Play.Make("Points", typeof(SkillPoints)).GetComponent<SkillPoints>());
		points.firstPlayer = false;
		Host.Run(0.2f);
		Assert.True(number.level1.activeSelf && !number.level2.activeSelf);
		one.SendMessage("gainExp", 50);
		Host.Frame();
		Assert.Equal(50, exp1.experience);
		// 50 experience puts the bar at 0.4.
		Assert.Equal(0.4f, expBar.ro.size, 3);

		one.SendMessage("gainExp", 60);
		Host.Frame();
		// The extra 60 levels hero one up to 2: experience resets to 0 and skill points become 4.
		Assert.Equal((0f, 2f, 4f), (exp1.experience, exp1.level, exp1.skillPoints));
		Assert.True(exp1.Aura.activeSelf);
		Assert.Equal("Level", Play.Last(sound));
		Host.Run(0.2f);
		// 0.2 s after levelling, light damage rises from 3 to 4 and maximum health from 12 to 15.
		// The Aura is gone by 2.7 s.
		Assert.Equal(4, one.GetComponent<Attack>().LightHit);
		Assert.Equal(15, one.GetComponent<PlayerHeath>().maxhealth);
		Host.Run(2.5f);
		Assert.False(exp1.Aura.activeSelf);

		two.SendMessage("gainExp", 100);
		Host.Frame();
		two.SendMessage("gainExp", 100);
		two.SendMessage("saveExp");
		// Two gains of 100 leave hero two at level 2 with 50 experience and 4 points, and saveExp
		// writes the same three values to PlayerPrefs.
		Assert.Equal((50f, 2f, 4f), (exp2.experience, exp2.level, exp2.skillPoints));
		Assert.Equal((50f, 2f, 4f), (PlayerPrefs.GetFloat("experience2"), PlayerPrefs.GetFloat("level2"), PlayerPrefs.GetFloat("skillPoints2")));
		Host.Frame();
		Assert.True(points.skill4.activeSelf && !points.skill0.activeSelf);
	}
}
