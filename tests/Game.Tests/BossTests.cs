/*
 * Checks boss spells, buffs and the tower one at a time on small arenas built with the static
 * helpers of Arena, advancing time with Run and reading a creature's current action with Now. Each
 * test starts from Scene.Clear and a Build call, places a boss with Boss, sets the boss's public
 * tuning fields and prefabs directly, and then checks positions, velocities, buffs, HP and counts
 * of spawned effects at fixed times. Contacts are delivered by hand: Hit sends OnCollisionEnter2D
 * with a Collision2D naming the other object, and one test sends OnTriggerEnter2D.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Arena;

public class BossTests
{
	// A boss facing the tower (left) whose first spell starts about 0.13 s in.
	static B Boss<B>(float x) where B : BossAction { var b = Mob(x, typeof(B)).GetComponent<B>(); b.spellInterval = S(0.1f); return b; }
	static GameObject Fx(string n) => Pre(n, typeof(ParticleScaler));
	static float Hp(Component c) => c.GetComponent<HP>().currentHp;
	static void Hit(Component target, GameObject by) { target.SendMessage("OnCollisionEnter2D", new Collision2D(by)); }

	[Fact]
	public void BossActionTiming()
	{
		Scene.Clear(); Build();
		BossAction b = Boss<BossAction>(5), off = Boss<BossAction>(6);
		b.spellInterval = S(1);
		// A default Section leaves the action disabled, so off keeps walking while b casts.
		off.spellInterval = new Section();
		// With a 1 s interval b walks at 0.95 s, casts at 1.05 s, walks again by 1.2 s and casts
		// again by 2.1 s, so each spell lasts under 0.15 s and they recur about once a second.
		Run(0.95f); Assert.Equal("Walk", Now(b));
		Run(0.1f); Assert.Equal("BossSpellGeneral", Now(b));
		Run(0.15f); Assert.Equal("Walk", Now(b));
		Run(0.9f); Assert.Equal("BossSpellGeneral", Now(b));
		Assert.Equal((false, "Walk"), (off.IsEnabled, Now(off)));
	}

	[Fact]
	public void BladeMasterSlowsHeroInFront()
	{
		Scene.Clear(); Build(1.5f);
		var b = Boss<BossActionBladeMaster>(0);
		b.strikeRangeX = 4; b.bounceSpeed = 3; b.slowRate = 0.4f; b.slowDuration = 5; b.explodePrefab = Fx("boom");
		Run(1.55f); Assert.Equal(1, Buffs(H).GetSpeedFactor()); // behind it
		// Moved to x -1.5, in front of the left-facing boss and inside its strikeRangeX of 4.
		H.transform.position = new Vector3(-1.5f, 0, 0);
		// The next strike slows to slowRate 0.4, knocks left at bounceSpeed 3 and leaves one boom
		// effect.
		Run(1.3f); Assert.Equal((0.4f, -3f, 1), (Buffs(H).GetSpeedFactor(), Vx(H), Count("boom")));
	}

	[Fact]
	public void ColossusPunchesAround()
	{
		Scene.Clear(); Build(-1);
		var b = Boss<BossActionColossus>(0);
		b.punchRangeX = 6; b.bounceSpeed = 0.5f; b.mobDamage = S(10); b.punchEffect = Fx("punch");
		Creature near = Mob(1), far = Mob(5);
		// Near at x 1 falls from 100 to 70 over the three punches counted below, while far at x 5
		// and the boss itself keep 100.
		Run(2.2f); Assert.Equal(new[] { 70f, 100f, 100f }, new[] { Hp(near), Hp(far), Hp(b) });
		Assert.True(Vx(H) < 0); Assert.Equal(3, Count("punch"));
		// The punches leave the main camera off x 0.
		Assert.NotEqual(0, Camera.main.transform.position.x);
	}

	[Fact]
	public void InfernalBallStunsHero()
	{
		Scene.Clear(); Build(0);
		var b = Boss<BossActionInfernal>(3);
		b.strikeRadiusX = 4; b.stunTime = 5; b.bounceSpeed = 2; b.ballPrefab = Pre("ball", typeof(SpellInfernalBall)); b.ballPrefab.GetComponent<SpellInfernalBall>().explosionPrefab = Pre("boom");
		Run(1.2f);
		var ball = Object.FindObjectOfType<SpellInfernalBall>();
		// At 1.2 s the ball is in flight and has not stunned yet.
		Assert.True(ball && !Buffs(H).IsStuned());
		// By 2.8 s the ball is destroyed, the stun is on and the knock speed matches bounceSpeed 2
		// to three decimals.
		Run(1.6f); Assert.True(Buffs(H).IsStuned() && ball == null);
		Assert.Equal(2, Mathf.Abs(Vx(H)), 3); Assert.Equal(1, Count("boom"));
	}

	[Fact]
	public void PerishFieldFloatsHeroWhileTouching()
	{
		Scene.Clear(); Build(0);
		var b = Boss<BossActionPerishTree>(3);
		b.positions = new[] { 0f, 1.5f }; b.fieldDuration = 2; b.perishFieldPrefab = Pre("field", typeof(Collider2D), typeof(SpellPerishField));
		// The fields appear at the listed x values as absolute positions, not as offsets from the
		// boss at x 3.
		Run(1.25f);
		var fields = Object.FindObjectsOfType<SpellPerishField>().OrderBy(f => f.transform.position.x).ToArray();
		Assert.Equal(new[] { 0f, 1.5f }, fields.Select(f => f.transform.position.x));
		var coll = H.GetComponent<Collider2D>();
		// The trigger is entered by hand, on the field at x 0.
		fields[0].SendMessage("OnTriggerEnter2D", coll);
		Run(0.5f); Assert.True(Buffs(H).IsStuned() && Rb(H).isKinematic && coll.isTrigger);
		H.transform.position = new Vector3(5, 0, 0);
		// Moving H to x 5 leaves the field, and within 0.02 s the stun, the kinematic body and the
		// trigger collider are all undone.
		Run(0.02f); Assert.False(Buffs(H).IsStuned() || Rb(H).isKinematic || coll.isTrigger);
	}

	[Fact]
	public void SkeletonMageBallKnocksHero()
	{
		Scene.Clear(); Build(0);
		var b = Boss<BossActionSkeletonMage>(3);
		b.ballLifeTime = 3; b.ballBounceSpeed = 4; b.ballPrefab = Pre("ball", typeof(Collider2D), typeof(SpellSkeletonMageBall)); b.ballPrefab.GetComponent<SpellSkeletonMageBall>().explosionPrefab = Fx("boom");
		Run(1.7f);
		var ball = Object.FindObjectOfType<SpellSkeletonMageBall>();
		Assert.Equal(2, ball.transform.position.y, 3); // a ball's height above the camera's top
		Hit(ball, H.gameObject);
		// On contact the ball is destroyed within 0.02 s and the knock speed equals
		// ballBounceSpeed 4.
		Run(0.02f); Assert.True(ball == null); Assert.Equal(4, Mathf.Abs(Vx(H)), 3);
	}

	[Fact]
	public void SpiderQueenBallsSlowHero()
	{
		Scene.Clear(); Build(0);
		var b = Boss<BossActionSpiderQueen>(3);
		b.ballAmount = 3; b.spitSpeed = 2; b.slowRate = 0.3f; b.slowDuration = 5; b.spitPosition = Obj("mouth", 2.5f, b).transform;
		b.ballPrefab = Pre("web", typeof(Rigidbody2D), typeof(SpellSpiderBall)); b.ballPrefab.GetComponent<SpellSpiderBall>().explosionPrefab = Fx("boom");
		Run(1.2f);
		var balls = Object.FindObjectsOfType<SpellSpiderBall>().OrderBy(Vx).ToArray();
		// Sorted by x velocity the three balls go at -3, -1 and 1, two apart.
		Assert.Equal(new[] { -3f, -1f, 1f }, balls.Select(Vx));
		Hit(balls[2], Obj("Ground", 0));
		Hit(balls[0], H.gameObject);
		// The ball that hit the ground object and the one that hit H are both gone, one remains,
		// and H is slowed to slowRate 0.3.
		Run(0.02f); Assert.Single(Object.FindObjectsOfType<SpellSpiderBall>());
		Assert.Equal(0.3f, Buffs(H).GetSpeedFactor());
	}

	[Fact]
	public void WretchedMageBallsFreezeHero()
	{
		Scene.Clear(); Build(0);
		var b = Boss<BossActionWretchedMage>(3);
		b.ballAmount = 2; b.ballLifeTime = 0.5f; b.ballFreezeTime = 2; b.ballPrefab = Pre("ball", typeof(Collider2D), typeof(SpellWretchedMageBall)); b.ballPrefab.GetComponent<SpellWretchedMageBall>().explosionPrefab = Fx("boom");
		Run(1.7f);
		var balls = Object.FindObjectsOfType<SpellWretchedMageBall>();
		Assert.Equal(2, balls.Length);
		Hit(balls[0], H.gameObject);
		Run(0.02f); Assert.True(Buffs(H).HasBuffType(BuffType.Frozen));
		// The unhit ball expires after its 0.5 s life and gives the second boom.
		Run(0.6f); Assert.True(balls[1] == null); // vanished after its lifetime
		Assert.Equal(2, Count("boom"));
	}

	[Fact]
	public void YetiKingFreezesAround()
	{
		Scene.Clear(); Build(0);
		var b = Boss<BossActionYetiKing>(0.5f);
		b.punchRangeX = 6; b.jumpHeightX = 4; b.hoverTime = 0.5f; b.freezeTime = 5; b.bounceSpeed = 1;
		Creature near = Mob(1), far = Mob(9);
		// At 1 s the boss hangs kinematic at y 2 and lands by 1.7 s.
		Run(1); Assert.True(Rb(b).isKinematic); Assert.Equal(2, b.transform.position.y, 3);
		Run(0.7f); Assert.False(Rb(b).isKinematic);
		// H and near at x 1 freeze; far, 8.5 from the boss, lies past punchRangeX 6, and the boss
		// does not freeze itself.
		Assert.Equal(new[] { true, true, false, false }, new Component[] { H, near, far, b }.Select(m => Buffs(m).HasBuffType(BuffType.Frozen)));
	}

	[Fact]
	public void SlowDotStunAndRepeatStrategies()
	{
		Scene.Clear(); Build();
		Creature c = Mob(5), ignore = Mob(6);
		c.GetComponent<Walk>().walkForce = 60;
		Buffs(ignore).strategy = BuffStrategy.Ignore;
		Run(0.1f);
		// Buffs go on at 0.1 s; the 0.5 s DoT ends at 0.6 s, when the second slow and a 0.6 s stun
		// are added.
		foreach (var m in new[] { c, ignore }) Buffs(m).AddBuff(new SlowDownBuff(0.5f, 1));
		Buffs(c).AddBuff(new DotBuff(4, 0.5f)); Assert.Equal((0.5f, 4f), (c.SpeedFactor, Buffs(c).GetDoTDps()));
		Run(0.5f);
		foreach (var m in new[] { c, ignore }) Buffs(m).AddBuff(new SlowDownBuff(0.2f, 1));
		Buffs(c).AddBuff(new StunBuff(BuffType.Stun, 0.6f));
		float v = Vx(c);
		// At 1.0 s c is stunned: speed factor 0, DoT over, and its x velocity unchanged since the
		// stun began.
		Run(0.4f); Assert.Equal((0f, 0f, v), (c.SpeedFactor, Buffs(c).GetDoTDps(), Vx(c)));
		// At 1.3 s the stun, over since 1.2 s, is gone and c is at 0.5 again, while ignore, under
		// BuffStrategy.Ignore, stayed at 1 throughout.
		Run(0.3f); Assert.Equal((0.5f, 1f), (c.SpeedFactor, ignore.SpeedFactor));
		// By 1.7 s c is back to full speed.
		Run(0.4f); Assert.Equal(1, c.SpeedFactor);
	}

	[Fact]
	public void DotGravityAndFreezeOnTheExampleScene()
	{
		Scene.Clear(); BattleScene.Build(); Scene.Step(); Scene.Step();
		var m = Object.FindObjectsOfType<Creature>(); // wave 1: four 60-HP grunts, out of the tower's reach for 1 s
		Buffs(m[0]).AddBuff(new DotBuff(10, 1));
		Buffs(m[1]).AddBuff(new DotBuff(200, 1));
		var p = m[2].transform.position;
		Buffs(m[2]).AddBuff(new GravityBuff(new Vector2(p.x, p.y + 10), 50, 1));
		foreach (Component c in new Component[] { m[3], BattleScene.Hero }) Buffs(c).AddBuff(new FrozenBuff(1, null, null));
		Run(0.6f);
		// After 0.6 s m[0] has lost 6 to a DoT of 10 per second (60 to 54) and still walks, m[1]
		// died from the 200-point DoT and left the query, m[2] has risen, and one ice effect shows
		// per frozen target.
		Assert.Equal(54, m[0].hp.currentHp, 1); Assert.Equal("Walk", Now(m[0])); // a tick is no hit
		Assert.True(m[1] == null); Assert.Equal(3, BattleController.instance.GetMobsInRadius(0, 100).Count);
		Assert.True(m[2].transform.position.y > p.y + 1);
		Assert.Equal(2, Count("EffectIce"));
		// At 1.1 s the 1 s DoT has stopped at exactly 10 lost, 60 to 50, and both freezes have
		// ended.
		Run(0.5f); Assert.Equal(50, m[0].hp.currentHp, 1); Assert.Equal(0, Count("EffectIce"));
	}

	[Fact]
	public void FrozenAndHolePowerHitAtTheirEnd()
	{
		Scene.Clear(); Build();
		Creature c = Mob(5), d = Mob(6);
		Run(0.1f);
		Buffs(c).AddBuff(new FrozenBuff(1, new DamageResultData(10, false), new DamageResultData(20, false)));
		Buffs(d).AddBuff(new HolePowerBuff(1, 0.5f, new Vector3(1, 2, 0), new DamageResultData(15, false)));
		// FrozenBuff deals its first 10 at once (100 to 90) and clears c's animation, while
		// HolePowerBuff makes d kinematic.
		Assert.Equal((90f, "", true), (c.hp.currentHp, Now(c), Rb(d).isKinematic));
		// The ice effect hangs under the creature's animation transform.
		Assert.Equal(c.anim.transform, GameObject.Find("ice(Clone)").transform.parent);
		// By 0.6 s d has been pulled to exactly (1, 2, 0) and c is still frozen.
		Run(0.6f); Assert.Equal((new Vector3(1, 2, 0), ""), (d.transform.position, Now(c)));
		// At 1.1 s both buffs end: c takes the closing 20 (90 to 70) and walks again, and d takes
		// 15 and is dynamic again.
		Run(0.5f); Assert.Equal((70f, "Walk", 85f, false), (c.hp.currentHp, Now(c), d.hp.currentHp, Rb(d).isKinematic));
		Assert.Equal((0, 1), (Count("ice"), Count("fx")));
	}

	[Fact]
	public void TowerShootsFirstMobOnCooldown()
	{
		Scene.Clear(); Build();
		User.Instance.TowerLevel = 2;
		var doc = new QuabeRex.GoogleAPI.MTSpreadsheet();
		// The first sheet gets 1 in column C of row 20, the attack interval as ConfigTests reads
		// it; the second gives level 1 damage 1 and level 2 damage 7 with attackSpeedAppendRate 1.
		doc.Add("通用", new string('\n', 19) + ",,1");
		doc.Add("成长", "\n\n1,,,,,,1,,0\n2,,,,,,7,attackSpeedAppendRate:1,0");
		Obj("Cfg", 0).AddComponent<TowerConfig>().UpdateConfig(doc); // level 2: 7 every 1 / (1 + 1) s
		Creature far = Mob(9), near = Mob(3), next = Mob(-3);
		T.TakeHit(30); Assert.Equal(70, Hp(T));
		// Die hides the glowing ball and switches the animation; Reset restores full HP, the ball
		// and the first animation.
		T.Die(); Assert.Equal((false, "taposui"), (T.glowingBall.activeSelf, T.anim.state.GetCurrent(0).ToString()));
		T.Reset(); Assert.Equal((100f, true, "Animations"), (Hp(T), T.glowingBall.activeSelf, T.anim.state.GetCurrent(0).ToString()));
		// Before Enable the tower does not shoot.
		Run(1); Assert.Equal(100, Hp(near));
		T.Enable();
		// In 1 s at one shot per 0.5 s only near takes damage, two shots of 7 (100 to 86), while
		// far at 9 and next at -3 stay untouched.
		Run(1); Assert.Equal(new[] { 100f, 86f, 100f }, new[] { Hp(far), Hp(near), Hp(next) });
	}
}
