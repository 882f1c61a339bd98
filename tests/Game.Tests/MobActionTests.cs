/*
 * Checks mob behaviour: walking, flying, stealth, hit reactions, summoning, leaping, attacking,
 * bouncing and how actions replace or coexist with each other. The static Arena class builds a
 * battle with a battle controller, effects, a camera, a tower at x -10 and a hero, and makes mobs
 * that always carry Walk plus any given actions. Each test clears the scene, builds, then steps
 * time and checks the current actions through Now, body velocity and HP. Tower and hero are held
 * in static fields replaced by each Build.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Arena;

// Field of the mob and boss tests: stage x -1.78..1.78, tower at -10; mobs walk with no force.
static class Arena
{
	public static Tower T;
	public static Hero H;
	static int _id = -1000000; // rising, as spawned ids do, and below them

	public static Section S(float v) { return new Section { min = v, max = v }; }
	public static GameObject With(GameObject g, params System.Type[] ts) { foreach (var t in ts) g.AddComponent(t); return g; }
	public static GameObject Pre(string n, params System.Type[] ts) => With(GameObject.CreatePrefab(n), ts);
	/// <summary>
	/// The position is world x, set before the optional parenting.
	/// </summary>
	public static GameObject Obj(string n, float x, Component parent = null) { var g = new GameObject(n); g.transform.position = new Vector3(x, 0, 0); if (parent) g.transform.SetParent(parent.transform); return g; }
	public static Rigidbody2D Rb(Component c) => c.GetComponent<Rigidbody2D>();
	public static float Vx(Component c) => Rb(c).velocity.x;
	public static BuffManager Buffs(Component c) => c.GetComponent<BuffManager>();
	public static void Run(float s) { Scene.Run(s); Assert.Empty(Scene.Errors); }
	/// <summary>
	/// The creature's current action keys sorted and joined with commas, or an empty string when
	/// none runs; sorting follows the key type's order, which is why UnderFly comes before Stealth.
	/// </summary>
	public static string Now(Component c) => string.Join(",", c.GetComponent<Creature>().CurrentActions.Keys.OrderBy(k => k));
	/// <summary>
	/// Counts objects cloned from a prefab of the given name by the "(Clone)" suffix.
	/// </summary>
	public static int Count(string n) => Object.FindObjectsOfType<Transform>().Count(t => t.name == n + "(Clone)");

	/// <summary>
	/// The default hero x of 50 puts the hero far outside the stage.
	/// </summary>
	public static void Build(float heroX = 50)
	{
		User.ResetInstance();
		var g = Obj("Game", 0);
		g.AddComponent<BattleController>();
		var fx = g.AddComponent<ParticleHelper>();
		fx.effectDie = fx.effectIceBomb = fx.effectTowerAttackBoom = Pre("fx", typeof(ParticleScaler));
		fx.effectIce = Pre("ice", typeof(SkeletonAnimation)); // its renderer comes with the skeleton
		g.AddComponent<SoundManager>().bgmSounds = new BGMSounds { source = g.AddComponent<AudioSource>() };
		var cam = With(Obj("Cam", 0), typeof(Shaker));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 1;
		var t = Obj("Tower", -10);
		// The tower stays inactive until its animation, glowing ball, bone and missile prefab are
		// set.
		t.SetActive(false);
		T = With(t, typeof(Collider2D), typeof(HP), typeof(Tower)).GetComponent<Tower>();
		T.anim = Obj("anim", -10, T).AddComponent<SkeletonAnimation>();
		T.glowingBall = Obj("ball", -10, T);
		T.diamondBone = Obj("bone", -10, T);
		T.missilePrefab = Pre("missile", typeof(TowerMissile));
		T.missilePrefab.GetComponent<TowerMissile>().speed = 40;
		t.SetActive(true);
		H = With(Obj("Hero", heroX), typeof(Rigidbody2D), typeof(Collider2D), typeof(Hero)).GetComponent<Hero>();
		H.tag = "Hero";
	}

	public static Creature Mob(float x, params System.Type[] acts)
	{
		var go = Obj("Mob", x);
		// The mob stays inactive while its actions are added, so they start with walkForce 0 and
		// all components present.
		go.SetActive(false);
		With(Obj("anim", x, go.transform), typeof(SkeletonAnimation));
		var c = With(go, typeof(PolygonCollider2D), typeof(Creature), typeof(Walk)).GetComponent<Creature>();
		c.GetComponent<Walk>().walkForce = 0;
		With(go, acts).SetActive(true);
		// Init and RegisterMob use the same new id, so the battle controller finds the mob by it.
		c.Init(++_id, 0, T.gameObject, null);
		BattleController.instance.RegisterMob(_id, go);
		return c;
	}
}

public class MobActionTests
{
	/// <summary>
	/// Returns the added action and hands back the creature through c.
	/// </summary>
	static T Add<T>(float x, out Creature c) where T : Component { c = Mob(x, typeof(T)); return c.GetComponent<T>(); }
	/// <summary>
	/// Counts registered mobs within radius r of x; a radius of 0 is used for mobs spawned at one
	/// spot.
	/// </summary>
	static int MobsAt(float x, float r) => BattleController.instance.GetMobsInRadius(x, r).Count;

	// Summons are key 0; left spawn point at -5.
	static void Waves()
	{
		var w = Obj("Waves", 0).AddComponent<MobWaveGenerator>();
		w.mobPrefabs = new[] { Pre("m", typeof(PolygonCollider2D), typeof(Creature)) };
		w.tower = T;
		// Only a left spawn point exists, so summoned waves appear near x -5.
		w.spawns = new MobSpawns { leftGenePoints = new[] { Obj("L", -5) } };
	}

	[Fact]
	public void WalkPushesToTheTower()
	{
		Scene.Clear(); Build();
		Creature right = Mob(5), left = Mob(-15);
		foreach (var c in new[] { right, left }) { c.GetComponent<Walk>().walkForce = 60; Rb(c).mass = 3; }
		// The right mob walks toward the tower with negative x velocity and the left one with
		// positive; both settle near 29 in size.
		Run(0.5f); Assert.InRange(Vx(right), -30, -28);
		Assert.InRange(Vx(left), 28, 30);
	}

	[Fact]
	public void UnderFlyReplacesWalk()
	{
		Scene.Clear(); Build();
		var c = Mob(30, typeof(UnderFly));
		// Only UnderFly runs after a second, and the mob moves left at about 20.
		Run(1); Assert.Equal("UnderFly", Now(c)); Assert.InRange(Vx(c), -20.5f, -19);
	}

	[Fact]
	public void StealthFadesBesideWalk()
	{
		Scene.Clear(); Build();
		Creature c;
		Add<Stealth>(5, out c).hidePercentage = 0.3f;
		var sk = c.anim.skeleton;
		// Alpha is between 0.6 and 0.7 at 0.5 s, reaches 0.3 at 1.8 s, and is 1 again with Walk
		// alone at 3.3 s.
		Run(0.5f); Assert.Equal("Walk,Stealth", Now(c));
		Assert.InRange(sk.A, 0.6f, 0.7f);
		Run(1.3f); Assert.Equal(0.3f, sk.A, 3);
		Run(1.5f); Assert.Equal("Walk", Now(c)); Assert.Equal(1, sk.A);
	}

	[Fact]
	public void EveryHitRestartsOnHit()
	{
		Scene.Clear(); Build();
		var c = Mob(5, typeof(OnHit));
		Run(0.1f);
		c.TakeHit(new DamageResultData(10, false)); Assert.Equal("OnHit", Now(c));
		Run(0.3f);
		// A null hit still restarts OnHit: it stays running 0.6 s after the first hit and gives
		// way to Walk by 0.75 s.
		c.TakeHit(null);
		Run(0.3f); Assert.Equal("OnHit", Now(c));
		Run(0.15f); Assert.Equal("Walk", Now(c)); Assert.Equal(90, c.hp.currentHp);
	}

	[Fact]
	public void SummonMobsSpawnsAWave()
	{
		Scene.Clear(); Build(); Waves();
		var wave = new WaveInfo();
		// One left group: two mobs of size 1 at spawn index 1.
		wave.Left.Add(new MobGenerateInfo { genePosIndex = 1, intervalIndex = 2, size = S(1), num = 2 });
		// Wave 2 of level 2, stage 3 is the second WaveInfo in the array.
		Obj("Cfg", 0).AddComponent<LevelConfig>().stages = new[] { new StageInfo { level = 2, stage = 3, waves = new[] { new WaveInfo(), wave } } };
		Creature c;
		var s = Add<SummonMobs>(5, out c);
		s.interval = S(0.5f);
		s.waves = new[] { new MobWaveInfo { level = 2, stage = 3, wave = 2 } };
		// The summoner keeps walking; the first summon at 0.5 s put two mobs within 1 of x -4, and
		// the second by 1.3 s makes four.
		Run(0.8f); Assert.Equal("Walk", Now(c)); Assert.Equal(2, MobsAt(-4, 1));
		Run(0.5f); Assert.Equal(4, MobsAt(-4, 1));
	}

	[Fact]
	public void SummonMobsByKeySpawnsBatches()
	{
		Scene.Clear(); Build(); Waves();
		Creature c;
		var s = Add<SummonMobsByKey>(5, out c);
		s.interval = S(0.5f);
		s.summonNum = 3;
		s.intervalForEachSummon = 0.1f;
		s.mobKeys = new() { new SummonMobKeyInfo { size = 1, info = new MobBasicInfo(7, 0, 1, 0, 0) } };
		Run(1);
		// The count includes the summoner itself, registered at x 5.
		Assert.Equal(4, MobsAt(5, 0));
		// Every summoned mob is on layer 15 with 7 HP.
		Assert.All(Object.FindObjectsOfType<Creature>().Where(m => m != c), m => Assert.Equal((15, 7f), (m.gameObject.layer, m.hp.currentHp)));
	}

	[Fact]
	public void SuddenMoverLeapsOutOfReach()
	{
		Scene.Clear(); Build();
		Creature far, near;
		foreach (var m in new[] { Add<SuddenMover>(5, out far), Add<SuddenMover>(-9.5f, out near) }) {
			m.speed = 3;
			m.moveInterval = S(0.5f);
		}
		// The far mob holds still until its first leap at 0.5 s, then moves at -3 and then -6
		// after the next one.
		Run(0.4f); Assert.Equal(0, Vx(far));
		Run(0.2f); Assert.Equal(-3, Vx(far), 3);
		// The mob at -9.5, near the tower, never leaps.
		Run(0.5f); Assert.Equal(-6, Vx(far), 3); Assert.Equal(Vector2.zero, Rb(near).velocity);
	}

	[Fact]
	public void AttackerHitsTheTowerInReachThenGivesWayToWalk()
	{
		Scene.Clear(); Build();
		Creature c;
		var a = Add<Attacker>(-9, out c); // touching the tower
		a.range = 0.5f; a.damage = 10; a.interval = 0.5f;
		// At x -9 the tower is in range; after 0.7 s it has taken 20 damage from hits of 10.
		Run(0.7f); Assert.Equal("Attack", Now(c));
		Assert.Equal(("attack", 80f), (c.anim.state.GetCurrent(0).ToString(), T.GetComponent<HP>().currentHp));
		// At x -8 the tower is out of the 0.5 range, so Walk takes over and no more damage
		// follows.
		c.transform.position = new Vector3(-8, 0, 0);
		Run(0.1f); Assert.Equal("Walk", Now(c)); Assert.Equal(80, T.GetComponent<HP>().currentHp);
	}

	[Fact]
	public void BouncerThrowsUpOnHero()
	{
		Scene.Clear(); Build();
		var c = Mob(5);
		var rb = Rb(c);
		var b = With(Obj("Bouncer", 5, c), typeof(Bouncer));
		Run(0.02f);
		// A trigger from a plain collider leaves the mob still; only the hero's collider throws it
		// upward at 50.
		b.SendMessage("OnTriggerEnter2D", Obj("Rock", 5).AddComponent<Collider2D>());
		Assert.Equal(Vector2.zero, rb.velocity);
		b.SendMessage("OnTriggerEnter2D", H.GetComponent<Collider2D>());
		Assert.Equal(50, rb.velocity.y, 3);
	}

	[Fact]
	public void ArbitrationByPriorityCoexistPushStun()
	{
		Scene.Clear(); Build();
		var c = Mob(5, typeof(Stealth), typeof(UnderFly), typeof(OnHit), typeof(BossAction));
		c.GetComponent<BossAction>().spellInterval = S(99);
		Run(0.02f); Assert.Equal("UnderFly,Stealth", Now(c)); // UnderFly pushed Walk out but kept Stealth
		foreach (var a in c.GetComponents<MobAction>()) a.Disable();
		// With every action disabled, asking for Walk changes nothing.
		c.ApplyForExecutingMobAction(c.GetComponent<Walk>());
		Assert.Equal("UnderFly,Stealth", Now(c));
		// OnHit joins the running actions rather than replacing them.
		c.ApplyForExecutingMobAction(c.GetComponent<OnHit>(), false);
		Assert.Equal("UnderFly,Stealth,OnHit", Now(c));
		// Lowers alpha so the reset to 1 below shows that Stealth's exit ran.
		c.anim.skeleton.A = 0.5f;
		c.ApplyForExecutingMobAction(c.GetComponent<BossAction>());
		// The spell keeps UnderFly, the one type its row allows; Stealth left through its Exit
		Assert.Equal("UnderFly,BossSpellGeneral", Now(c)); Assert.Equal(1, c.anim.skeleton.A);
		c.RemoveAllMobActions(MobActionType.None); Assert.Equal("", Now(c));
		// While stunned, the mob takes no action, not even Walk.
		Buffs(c).AddBuff(new StunBuff(BuffType.Stun, 5));
		c.ApplyForExecutingMobAction(c.GetComponent<Walk>());
		Assert.Equal("", Now(c));
	}
}
