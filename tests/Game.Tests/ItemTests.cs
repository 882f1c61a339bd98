/*
 * Covers how battle items are dropped, picked up, collected on their own and carried between
 * turns. Build wires one inactive Game object with configs, an object pool whose entries follow
 * BattleItemType order, the item generator and the treasure and resurrection managers, then
 * activates it and steps the scene once. Each test clears the scene, builds, then drives time with
 * Run, which also fails on any logged scene error. The static hero, ground and gen fields are
 * shared by the helpers and replaced by every Build.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
    /// <summary>
    /// Set only by Build and read by Items and Chest, so each test must call Build after
    /// Scene.Clear before using these helpers.
    /// </summary>
    static BattleItemGenerator gen;
    static GameObject hero, ground;
    /// <summary>
    /// A section with min equal to max makes every random draw fixed, e.g. S(12) always yields 12.
    /// </summary>
    static Section S(float v) => new Section { min = v, max = v };
    static GameObject Go(string n, float x = 0) { var g = new GameObject(n); g.transform.position = new Vector3(x, 0, 0); return g; }
    /// <summary>
    /// Every item prefab gets a Rigidbody2D and a Collider2D as well as the item type, so tests can
    /// move items and hit them.
    /// </summary>
    static GameObject Pre(string n, Type t) { var p = GameObject.CreatePrefab(n); p.AddComponent<Rigidbody2D>(); p.AddComponent<Collider2D>(); p.AddComponent(t); return p; }
    /// <summary>
    /// Only items under the battle holder count; an item moved to the UI holder, as the picked-up
    /// revive stone is, drops out of these lists.
    /// </summary>
    static T[] Items<T>() where T : Component => gen.battleItemHolder.GetComponentsInChildren<T>();
    /// <summary>
    /// Delivers a collision as a message, with o as the other object; tests pass the ground or the
    /// hero.
    /// </summary>
    static void Hit(Component c, GameObject o) { c.SendMessage("OnCollisionEnter2D", new Collision2D(o)); }
    static void Run(float t) { Scene.Run(t); Assert.Empty(Scene.Errors); }
    /// <summary>
    /// The fresh creature takes 1000 damage, so its death drop happens at once; its class selects
    /// the entry in the per-class rate arrays set in Build.
    /// </summary>
    static void Kill(MobClassType t) { var c = Go("mob").AddComponent<Creature>(); c.mobClass = t; c.TakeHit(new DamageResultData(1000, false)); }
    /// <summary>
    /// Takes the pool's item3 object, the TreasureInBattle entry, and parents it under the holder
    /// so Items and the collection logic see it.
    /// </summary>
    static GameObject Chest() { var c = gen.GetComponent<ObjectPool>().GetObjectForType("item3", false); c.transform.SetParent(gen.battleItemHolder.transform); return c; }

    // One endless empty wave. A mob drops 12 coins and 3 gems, elites and bosses a 30-coin chest and
    // 12 pieces. Sky chest at 3 s; revive stone on turn 2 at 1.5 s.
    static void Build()
    {
        // Resets the user so coins, diamonds, pieces and skill levels start from defaults in every
        // test.
        User.ResetInstance();
        (hero = Go("Hero")).tag = "Hero";
        hero.AddComponent<Collider2D>();
        (ground = Go("G")).tag = "FricGround";
        var g = Go("Game");
        // Stays inactive while components are added, so none starts before its configs and
        // references are set; activated near the end of Build.
        g.SetActive(false);
        var lv = new AllyLevelInfo { attackData = new AttackData(new DamageData(1, 0, 0, 0), new AttackSpeedData(1, 0)) };
        // The tower and the hero share the same two-level table.
        g.AddComponent<TowerConfig>().levels = g.AddComponent<HeroConfig>().levels = new[] { lv, lv };
        // One array serves as both the coin and the weapon piece sections.
        var s = new[] { S(12), S(12), S(12) };
        // The single stage is 1-1 with one empty wave; the forced wave set later points at it.
        g.AddComponent<LevelConfig>().stages = new[] { new StageInfo { level = 1, stage = 1, coin = s, weaponPieces = s, coinInTreasure = new[] { S(30), S(30), S(30) }, waves = new[] { new WaveInfo() } } };
        var d = g.AddComponent<BattleItemDropConfig>(); // rates by MobClassType
        d.skillDropSection = S(100);
        // Weights per HeroSkillType; index 1 is 0, so SkyDrops expects Explosion never to fall
        // even when unlocked.
        d.skillDropWeights = new[] { 1, 0, 1, 1, 1 };
        // The three rate arrays are indexed by MobClassType: coin chests only for indices 1 and 2,
        // diamonds (3 of them) only for index 0.
        d.coinChestDropRate = new[] { 0f, 1, 1 };
        d.diamondDropRate = new[] { 1f, 0, 0 };
        d.diamondDropNum = new[] { 3, 0, 0 };
        var r = g.AddComponent<ResurrectionConfig>();
        // A stone section of 2 is what puts the revive stone on the second turn.
        r.resurrectionStoneDropSection = S(2);
        // Both resurrect sections are 1.5, so the stone falls at 1.5 s whichever kind applies.
        r.normalResurrectSection = r.fastResurrectSection = S(1.5f);
        var tw = Go("Tower");
        tw.AddComponent<Collider2D>();
        tw.AddComponent<HP>();
        var w = g.AddComponent<MobWaveGenerator>();
        w.tower = tw.AddComponent<Tower>();
        w.tower.anim = Go("anim").AddComponent<SkeletonAnimation>();
        w.tower.glowingBall = Go("ball");
        w.forceWave = new ForcedWave { enabled = true, level = 1, stage = 1, wave = 1 };
        // The pool names its prefabs item0 to item5, one object each, matching the order of the
        // types listed.
        var e = new[] { typeof(CoinInBattle), typeof(CoinChestInBattle), typeof(DiamondInBattle), typeof(TreasureInBattle), typeof(WeaponPieceInBattle), typeof(ReStoneInBattle) }
            .Select((t, i) => new ObjectPoolEntry { prefab = Pre("item" + i, t), count = 1 }).ToArray();
        // Gives the coin chest prefab two child objects.
        for (int i = 0; i < 2; i++) Go("look").transform.SetParent(e[1].prefab.transform);
        e[5].prefab.tag = "ResurrectionStone";
        g.AddComponent<ObjectPool>().entries = e; // in BattleItemType order
        gen = g.AddComponent<BattleItemGenerator>();
        gen.battleItemHolder = Go("items");
        gen.UIBattleItemHolder = Go("ui");
        gen.UIBattleItems = new[] { Go("ui0", -300), Go("ui1", 300) };
        // One skill prefab per HeroSkillType below Max; the next line sets each prefab's type to
        // its index.
        gen.skillItemPrefabs = Enumerable.Range(0, (int)HeroSkillType.Max).Select(i => Pre("skill" + i, typeof(SkillInBattle))).ToArray();
        for (int i = 0; i < gen.skillItemPrefabs.Length; i++) gen.skillItemPrefabs[i].GetComponent<SkillInBattle>().type = (HeroSkillType)i;
        // A sky chest is due every 3 s of battle.
        g.AddComponent<TreasureManager>().interval = S(3);
        foreach (var t in new[] { typeof(ResurrectionManager), typeof(Tracker), typeof(LevelController), typeof(BattleController) }) g.AddComponent(t);
        g.AddComponent<ParticleHelper>().effectDie = Pre("die", typeof(ParticleScaler));
        g.AddComponent<SoundManager>().bgmSounds = new BGMSounds { source = g.AddComponent<AudioSource>() };
        g.AddComponent<GameController>().enabled = false; // the tests start the battles
        g.SetActive(true);
        // One step after activation lets the components run their first-frame setup before a test
        // acts.
        Scene.Step();
    }

    [Fact]
    public void SkyDrops()
    {
        Scene.Clear();
        Build();
        for (int i = 0; i < 3; i++) User.Instance.SetHeroSkillLevel((HeroSkillType)i, 1); // Enrage, Explosion, Freeze
        // A 0.5 s skill interval gives many draws within the 9 s run.
        Config.Get<BattleItemDropConfig>().skillDropSection = S(0.5f);
        var bc = BattleController.instance;
        // The first battle is expected to drop the sky chest but no revive stone; the stone comes
        // only after StartBattle(false) below.
        bc.StartBattle(true);
        Run(9);
        // Explosion weighs 0, the rest are locked.
        Assert.Equal(new[] { HeroSkillType.Enrage, HeroSkillType.Freeze }, Items<SkillInBattle>().Select(o => o.type).Distinct().OrderBy(t => t));
        Assert.Single(Items<TreasureInBattle>());
        Assert.Empty(Items<ReStoneInBattle>());
        bc.StartBattle(false);
        Run(4);
        Assert.Single(Items<ReStoneInBattle>());
        Assert.Empty(Items<TreasureInBattle>());
    }

    [Fact]
    public void MobDrops()
    {
        Scene.Clear();
        Build();
        Kill(MobClassType.Mob);
        Assert.Equal(12f, Items<CoinInBattle>().Sum(c => c.Cost));
        Assert.Equal(3, Items<DiamondInBattle>().Single().DiamondNum);
        Assert.Empty(Items<CoinChestInBattle>().Concat<Component>(Items<WeaponPieceInBattle>()));
        Kill(MobClassType.Boss);
        Assert.Equal((30, 12f, 12f, 1), (Items<CoinChestInBattle>().Single().CoinValue, Items<WeaponPieceInBattle>().Sum(p => (float)p.Num), Items<CoinInBattle>().Sum(c => c.Cost), Items<DiamondInBattle>().Length));
    }

    [Fact]
    public void Pickup()
    {
        Scene.Clear();
        Build();
        var (u, bc) = (User.Instance, BattleController.instance);
        // One of each item is generated: a 1-coin fountain, a 5-coin chest, 3 diamonds and a
        // piece; a pooled treasure and a Freeze skill item follow.
        gen.DoGenerateItemFromMobAsFountain(Vector3.zero, BattleItemType.Coin, 1);
        gen.DoGenerateItemFromMob(Vector3.zero, BattleItemType.CoinChest, 5);
        gen.DoGenerateItemFromMob(Vector3.zero, BattleItemType.Diamond, 3);
        gen.DoGenerateItemFromMobAsFountain(Vector3.zero, BattleItemType.WeaponPiece, 1);
        Chest();
        UnityEngine.Object.Instantiate(gen.skillItemPrefabs[2]).transform.SetParent(gen.battleItemHolder.transform);
        // Stops every item body and stacks them all on the hero, so only the hits below decide
        // what gets collected.
        foreach (var b in Items<Rigidbody2D>()) { b.velocity = Vector2.zero; b.transform.position = hero.transform.position; }
        // The diamond is hit within its first 0.5 s, and the next assert expects the user's
        // diamonds still to be 0.
        Hit(Items<DiamondInBattle>()[0], hero); // before its 0.5 s
        Run(0.6f); // coins and chest lie at the hero, off the ground
        Assert.Equal((0UL, 2), (u.Diamond, Items<CoinInBattle>().Length + Items<CoinChestInBattle>().Length));
        // Each item first touches the ground and then the hero.
        foreach (var i in Items<BaseBattleItem>()) { Hit(i, ground); Hit(i, hero); }
        Run(1.5f);
        // The 5 coins from the burst chest are still lying in the scene after 1.5 s.
        Assert.Equal(5f, Items<CoinInBattle>().Sum(c => c.Cost)); // the chest burst
        Assert.Empty(Items<SkillInBattle>());
        var st = bc.BattleStats;
        // Coin 1 comes from the fountain coin only; the chest's coins are not yet counted.
        Assert.Equal((1UL, 3UL, 1UL, 1UL, 3, 1UL), (u.Coin, u.Diamond, u.WeaponPieces, st.coinCollect, st.diamondCollect, st.weaponPieceCollect));
        // The collected pooled treasure is counted by TreasureManager and flagged on the turn's
        // stats.
        Assert.Equal((1, true), (TreasureManager.Instance.Chests.Count, bc.BattleStatsOnTurn.chestCollect));
    }

    [Fact]
    public void AnItemLyingTooLongCollectsItself()
    {
        Scene.Clear();
        Build();
        gen.DoGenerateItemFromMob(Vector3.zero, BattleItemType.Diamond, 3);
        // A kinematic body keeps the diamond from falling, so nothing lands it or collects it
        // early.
        Items<Rigidbody2D>()[0].isKinematic = true;
        Run(9.9f);
        Assert.Equal(0UL, User.Instance.Diamond);
        // Collection happens between 9.9 s and 10.9 s of lying with no hit.
        Run(1);
        Assert.Equal((3UL, 0), (User.Instance.Diamond, Items<DiamondInBattle>().Length));
    }

    [Fact]
    public void ALaterTurnDropsTheReviveStoneAndGoesOnWithTheChest()
    {
        Scene.Clear();
        Build();
        var (bc, ui) = (BattleController.instance, gen.UIBattleItemHolder.transform);
        bc.StartBattle(true);
        Run(2);
        // Destroying the tower at 2 s ends the turn with the 3 s sky chest still 1 s away.
        MobWaveGenerator.Instance.tower.TakeHit(1000);
        Run(5);
        bc.StartBattle(false); // turn 2: the sky chest, 1 s away at the loss, falls 1 s in
        Run(0.9f);
        Assert.Empty(Items<TreasureInBattle>());
        Run(1.1f);
        Assert.Single(Items<TreasureInBattle>());
        var stone = Items<ReStoneInBattle>().Single();
        // Hitting the stone moves it from the battle holder into the UI holder.
        Hit(stone, hero);
        Run(2);
        Assert.Same(ui, stone.transform.parent);
        // The x of 300 matches the second UI slot, ui1.
        Assert.Equal(new Vector3(300, -125, 0), stone.transform.localPosition);
        // A new battle must leave a stone already in the UI in place.
        bc.StartBattle(false);
        Run(0.1f);
        Assert.True(stone && stone.transform.parent == ui);
    }

    [Fact]
    public void FinishAutoCollectsOnce()
    {
        Scene.Clear();
        Build();
        var (u, bc) = (User.Instance, BattleController.instance);
        bc.StartBattle(true);
        Kill(MobClassType.Mob);
        Kill(MobClassType.Elite);
        // The pooled treasure kept here is checked below to come back as the next sky chest.
        var t = Chest();
        Run(1);
        MobWaveGenerator.Instance.tower.TakeHit(1000);
        Run(3);
        Assert.Empty(Items<BaseBattleItem>()); // the chest's 0-value coins too
        var st = bc.BattleStats;
        var tm = TreasureManager.Instance;
        // Coins of 42 are the mob's 12 plus the elite chest's 30; the 12 pieces come from the
        // elite and the 3 diamonds from the mob.
        Assert.Equal((42UL, 3UL, 12UL, 42UL, 3, 12UL, 1), (u.Coin, u.Diamond, u.WeaponPieces, st.coinCollect, st.diamondCollect, st.weaponPieceCollect, tm.Chests.Count));
        // The sky chest was 2 s away at the end; the next battle drops it after those 2 s, not 3.
        bc.StartBattle(true);
        Run(1.5f);
        Assert.Empty(Items<TreasureInBattle>());
        Run(0.8f);
        // The sky chest falls between 1.5 s and 2.3 s into the new battle.
        var c = Items<TreasureInBattle>().Single();
        Assert.Same(t, c.gameObject); // reused from the pool, reset
        Hit(c, hero);
        Assert.Equal(2, tm.Chests.Count);
    }
}
