using System;
using System.Collections.Generic;
using System.IO;
using QuabeRex.GoogleAPI;
using UnityEngine;

/// <summary>
/// The battle scene as the Unity scene file holds it: camera, configs with their values (some
/// imported from data/), the player's starting state, hero, tower, mob waves with one boss, the
/// item generator with its pool, and the managers. Every root object is built inactive and activated at the end, configs and
/// managers first, as a scene load wakes them.
/// </summary>
public static class BattleScene
{
	/// <summary>Height the ground's surface stands at; mobs, hero and landed items stand on it.</summary>
	public const float GroundY = -3f;

	public static GameObject Ground;
	public static Hero Hero;
	public static Tower Tower;
	public static BattleController Controller;
	public static GameController Game;
	public static MobWaveGenerator WaveGenerator;
	public static BattleItemGenerator ItemGenerator;
	public static GameObject BossPrefab;
	public static LevelConfig LevelConfig;
	public static BattleItemDropConfig DropConfig;
	public static TowerConfig TowerConfig;
	public static HeroConfig HeroConfig;

	static List<GameObject> _roots;

	public static void Build()
	{
		_roots = new List<GameObject>();
		UIData.Clear();
		User.ResetInstance();
		SetUpUser(User.Instance);

		GameObject cam = Root("Main Camera", 0, 0);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<Shaker>();

		BuildConfigs(Root("Config", 0, 0));
		BuildManagers();

		Ground = Root("Ground", 0, GroundY - 0.5f);
		Ground.tag = "FricGround";
		Ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);

		GameObject canvas = Root("Canvas", 0, 0);
		canvas.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		GameObject uiHolder = Child("UIBattleItemHolder", canvas, 0, 0);
		GameObject coinIcon = Child("CoinIcon", canvas, -560, 320);
		GameObject diamondIcon = Child("DiamondIcon", canvas, -560, 250);

		Hero = BuildHero();
		Tower = BuildTower();

		GameObject itemHolder = Root("BattleItems", 0, 0);
		GameObject generatorObj = Root("BattleItemGenerator", 0, 0);
		generatorObj.AddComponent<ObjectPool>().entries = PoolEntries();
		ItemGenerator = generatorObj.AddComponent<BattleItemGenerator>();
		ItemGenerator.skillItemPrefabs = SkillOrbPrefabs();
		ItemGenerator.battleItemHolder = itemHolder;
		ItemGenerator.UIBattleItemHolder = uiHolder;
		ItemGenerator.UIBattleItems = new GameObject[] { coinIcon, diamondIcon };

		WaveGenerator = BuildWaveGenerator();

		Controller = Root("BattleController", 0, 0).AddComponent<BattleController>();
		Game = Root("GameController", 0, 0).AddComponent<GameController>();

		foreach (GameObject root in _roots) {
			root.SetActive(true);
		}
	}

	static void SetUpUser(User user)
	{
		user.Level = 1;
		user.Stage = 1;
		user.Coin = 500;
		user.Diamond = 20;
		user.WeaponPieces = 3;
		user.CurrentLife = 4;
		user.HeroLevel = 1;
		user.TowerLevel = 1;
		user.FairyLevel = 1;
		user.SetHeroSkillLevel(HeroSkillType.Enrage, 1);
		user.SetHeroSkillLevel(HeroSkillType.Explosion, 1);
		user.SetHeroSkillLevel(HeroSkillType.Freeze, 1);
	}

	static void BuildConfigs(GameObject go)
	{
		LevelConfig = go.AddComponent<LevelConfig>();
		LevelConfig.stages = new StageInfo[] {
			new StageInfo {
				level = 1, stage = 1,
				// indexed by MobClassType: Mob, Elite, Boss
				coin = new Section[] { S(4, 8), S(15, 25), S(60, 80) },
				coinInTreasure = new Section[] { S(20, 30), S(50, 70), S(150, 200) },
				weaponPieces = new Section[] { S(0, 0), S(2, 4), S(10, 15) },
				waves = new WaveInfo[] {
					Wave(new[] { Batch(1, 0, 2) }, new[] { Batch(1, 0, 2) }),
					Wave(new[] { Batch(1, 1, 2) }, new[] { Batch(1, 2, 1), Batch(2, 0, 2) }),
					Wave(new[] { Batch(1, 3, 1) }, new[] { Batch(1, 0, 2) }),
					Wave(new[] { Batch(1, 0, 3) }, new[] { Batch(1, 1, 2), Batch(2, 2, 1) }),
				},
			},
		};

		DropConfig = go.AddComponent<BattleItemDropConfig>();
		DropConfig.skillDropSection = S(8, 12);
		DropConfig.skillDropWeights = new int[] { 3, 2, 2, 1, 1 };
		DropConfig.coinChestDropRate = new float[] { 0.1f, 0.5f, 1f };
		DropConfig.diamondDropRate = new float[] { 0.1f, 0.5f, 1f };
		DropConfig.diamondDropNum = new int[] { 1, 3, 10 };

		TowerConfig = go.AddComponent<TowerConfig>();

		HeroConfig = go.AddComponent<HeroConfig>();
		HeroConfig.maxLevel = 2;
		HeroConfig.levels = new AllyLevelInfo[] { null, AllyLevel(1, 0, 10, 0.5f), AllyLevel(2, 600, 15, 0.45f) };

		go.AddComponent<SkillConfig>();
		go.AddComponent<ResurrectionConfig>();

		// As the editor's import does before the scene is saved, the configs re-read their values
		// from the design spreadsheet's worksheets, shipped as CSV exports in data/.
		MTSpreadsheet doc = MTSpreadsheet.Load(Path.Combine(AppContext.BaseDirectory, "data"));
		foreach (Config config in go.GetComponents<Config>()) {
			config.UpdateConfig(doc);
		}
	}

	static void BuildManagers()
	{
		Root("Tracker", 0, 0).AddComponent<Tracker>();

		GameObject soundObj = Root("SoundManager", 0, 0);
		SoundManager sound = soundObj.AddComponent<SoundManager>();
		sound.bgmSounds = new BGMSounds {
			source = soundObj.AddComponent<AudioSource>(),
			peripheral = new AudioClip("bgm_menu"),
			battleScenes = new AudioClip[] { new AudioClip("bgm_battle0"), new AudioClip("bgm_battle1"), new AudioClip("bgm_battle2") },
		};
		sound.heroAttack = new AudioClip[] { new AudioClip("hero_attack1"), new AudioClip("hero_attack2") };
		sound.hit = new AudioClip("hit");
		sound.towerAttack = new AudioClip("tower_attack");
		sound.collectCoin = new AudioClip("collect_coin");
		sound.skillHolyShield = new AudioClip("holy_shield");
		sound.freeze = new AudioClip("freeze");
		sound.unfreeze = new AudioClip("unfreeze");
		sound.win = new AudioClip("win");
		sound.lose = new AudioClip("lose");
		sound.skillEnrage = new AudioClip("enrage");
		sound.skillExplosion = new AudioClip("explosion");
		sound.skillBlackHole = soundObj.AddComponent<AudioSource>();
		sound.skillBlackHole.clip = new AudioClip("black_hole");

		ParticleHelper particles = Root("ParticleHelper", 0, 0).AddComponent<ParticleHelper>();
		particles.effectDie = Effect("EffectDie");
		particles.effectBomb = Effect("EffectBomb");
		particles.effectIceBomb = Effect("EffectIceBomb");
		// The frozen buff scales the ice to its renderer and removes it at its end.
		particles.effectIce = GameObject.CreatePrefab("EffectIce");
		particles.effectIce.AddComponent<SpriteRenderer>();
		particles.effectTowerAttackBoom = Effect("EffectTowerAttackBoom");
		particles.effectClick = Effect("EffectClick");
		particles.effectHit = Effect("EffectHit");

		Root("TreasureManager", 0, 0).AddComponent<TreasureManager>().interval = S(10, 15);
		Root("ResurrectionManager", 0, 0).AddComponent<ResurrectionManager>();
		Root("LevelController", 0, 0).AddComponent<LevelController>();
	}

	static Hero BuildHero()
	{
		GameObject go = Root("Hero", 2, GroundY);
		go.tag = "Hero";
		Hero hero = go.AddComponent<Hero>();
		go.AddComponent<Rigidbody2D>().drag = 5;
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.6f);
		go.AddComponent<HP>().maxHp = 300;
		Child("HeroSkeleton", go, 0, 0).AddComponent<SkeletonAnimation>();
		return hero;
	}

	static Tower BuildTower()
	{
		GameObject go = Root("Tower", 0, GroundY + 1.5f);
		go.AddComponent<HP>().maxHp = 1000;
		// The tower's body, which the mobs walk up to and attack; Tower.Update shoots the mobs
		// within 8 of x = 0.
		go.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
		Tower tower = go.AddComponent<Tower>();
		tower.anim = Child("TowerSkeleton", go, 0, 0).AddComponent<SkeletonAnimation>();
		tower.diamondBone = Child("Diamond", go, 0, 2.5f);
		tower.diamondBone.AddComponent<SkeletonUtilityBone>().boneName = "diamond";
		tower.glowingBall = Child("GlowingBall", go, 0, 3);
		tower.glowingBall.AddComponent<SpriteRenderer>();

		GameObject missile = GameObject.CreatePrefab("TowerMissile");
		missile.AddComponent<SpriteRenderer>();
		TowerMissile tm = missile.AddComponent<TowerMissile>();
		tm.speed = 30;
		tm.hitRadius = 1;
		tower.missilePrefab = missile;
		return tower;
	}

	static MobWaveGenerator BuildWaveGenerator()
	{
		GameObject go = Root("MobWaveGenerator", 0, 0);
		MobWaveGenerator waves = go.AddComponent<MobWaveGenerator>();
		BossPrefab = Mob("Colossus", MobClassType.Boss, 600, 2.5f, 3, 6, 100);
		BossActionColossus boss = BossPrefab.AddComponent<BossActionColossus>();
		boss.spellInterval = S(2, 4);
		boss.punchRangeX = 2;
		boss.bounceSpeed = 6;
		boss.mobDamage = S(10, 20);
		boss.punchEffect = Effect("EffectPunch");

		// Keys 0-2 are mobs, key 3 the boss; the waves of LevelConfig name them by prefabKey.
		waves.mobPrefabs = new GameObject[] {
			Mob("Grunt", MobClassType.Mob, 60, 1, 1.2f, 10, 20),
			Mob("Runner", MobClassType.Mob, 40, 0.8f, 1, 16, 10),
			Mob("Brute", MobClassType.Elite, 150, 1.3f, 1.6f, 8, 50),
			BossPrefab,
		};
		waves.bossPrefab = BossPrefab;
		waves.tower = Tower;
		waves.forceWave = new ForcedWave { enabled = false };
		waves.spawns = new MobSpawns {
			leftGenePoints = new GameObject[] { Child("Left1", go, -11, GroundY), Child("Left2", go, -12, GroundY) },
			rightGenePoints = new GameObject[] { Child("Right1", go, 11, GroundY), Child("Right2", go, 12, GroundY) },
		};
		return waves;
	}

	/// <summary>
	/// A mob prefab. Drag 5 holds the walk (force per frame) to a steady pace of about walkForce / 5.5.
	/// At the tower it hits for damage once a second.
	/// </summary>
	static GameObject Mob(string name, MobClassType cls, float hp, float width, float height, float walkForce, float damage)
	{
		GameObject go = GameObject.CreatePrefab(name);
		go.AddComponent<PolygonCollider2D>().size = new Vector2(width, height);
		go.AddComponent<Rigidbody2D>().drag = 5;
		go.AddComponent<HP>().maxHp = hp;
		go.AddComponent<BuffManager>();
		go.AddComponent<Creature>().mobClass = cls;
		go.AddComponent<Walk>().walkForce = walkForce;
		Attacker attacker = go.AddComponent<Attacker>();
		attacker.range = 0.2f;
		attacker.damage = damage;
		if (cls != MobClassType.Boss) {
			go.AddComponent<OnHit>();
		}
		Child(name + "Skeleton", go, 0, 0).AddComponent<SkeletonAnimation>();
		return go;
	}

	/// <summary>
	/// Pool entry i holds the prefab of BattleItemType i.
	/// </summary>
	static ObjectPoolEntry[] PoolEntries()
	{
		GameObject chest = Item<CoinChestInBattle>("CoinChest", 0.8f);
		Child("Open", chest, 0, 0).AddComponent<SpriteRenderer>();
		Child("Closed", chest, 0, 0).AddComponent<SpriteRenderer>();
		GameObject stone = Item<ReStoneInBattle>("ResurrectionStone", 0.6f);
		stone.tag = "ResurrectionStone";
		return new ObjectPoolEntry[] {
			Entry(Item<CoinInBattle>("Coin", 0.4f), 20),
			Entry(chest, 2),
			Entry(Item<DiamondInBattle>("Diamond", 0.4f), 4),
			Entry(Item<TreasureInBattle>("TreasureChest", 0.8f), 1),
			Entry(Item<WeaponPieceInBattle>("WeaponPiece", 0.4f), 4),
			Entry(stone, 1),
			Entry(Item<BaseBattleItem>("Relic", 0.5f), 0),
			Entry(Item<SkillInBattle>("Skill", 0.6f), 0),
		};
	}

	static GameObject[] SkillOrbPrefabs()
	{
		GameObject[] orbs = new GameObject[(int)HeroSkillType.Max];
		for (int i = 0; i < orbs.Length; i++) {
			orbs[i] = Item<SkillInBattle>("Skill" + (HeroSkillType)i, 0.6f);
			orbs[i].GetComponent<SkillInBattle>().type = (HeroSkillType)i;
		}
		return orbs;
	}

	/// <summary>
	/// An item prefab; items slow down in the air (drag) so drops land near where they pop out.
	/// </summary>
	static GameObject Item<T>(string name, float size) where T : BaseBattleItem
	{
		GameObject go = GameObject.CreatePrefab(name);
		go.AddComponent<Rigidbody2D>().drag = 2;
		go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<T>();
		return go;
	}

	static GameObject Effect(string name)
	{
		GameObject go = GameObject.CreatePrefab(name);
		go.AddComponent<ParticleScaler>();
		go.AddComponent<SelfDestruct>().time = 0.5f;
		return go;
	}

	static ObjectPoolEntry Entry(GameObject prefab, int count)
	{
		return new ObjectPoolEntry { prefab = prefab, count = count };
	}

	static AllyLevelInfo AllyLevel(int level, ulong cost, float harm, float interval)
	{
		return new AllyLevelInfo {
			level = level,
			cost = cost,
			attackData = new AttackData(new DamageData(harm, 0, 0.1f, 0.5f), new AttackSpeedData(interval, 0)),
		};
	}

	static WaveInfo Wave(MobGenerateInfo[] left, MobGenerateInfo[] right)
	{
		return new WaveInfo { Left = new List<MobGenerateInfo>(left), Right = new List<MobGenerateInfo>(right) };
	}

	/// <summary>
	/// num mobs of mobPrefabs[key] from spawn point `point` (1-based), two widths apart, at size 1.
	/// </summary>
	static MobGenerateInfo Batch(int point, int key, int num)
	{
		return new MobGenerateInfo { genePosIndex = point, prefabKey = key, intervalIndex = 2, size = S(1, 1), num = num };
	}

	static Section S(float min, float max)
	{
		return new Section { min = min, max = max };
	}

	/// <summary>
	/// A root object of the scene, inactive until Build has set everything up.
	/// </summary>
	static GameObject Root(string name, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = new Vector3(x, y, 0);
		_roots.Add(go);
		return go;
	}

	static GameObject Child(string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}
}
