/*
 * Drives whole battles built by BattleScene through Scene.Step and checks how BattleController,
 * the wave generator and MobGenerator spawn, track, remove and finish mobs. Most tests begin with
 * Scene.Clear and then Start, which seeds Random with 1 so spawns repeat from run to run, builds
 * the scene and steps once before handing back BattleController.instance. The helpers read the
 * live mobs and the waves of the level config's first stage; Count adds up num over every group on
 * both sides of a wave, which the tests use as the number of mobs that wave brings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    static Creature[] Mobs() { return Object.FindObjectsOfType<Creature>(); }
    static WaveInfo[] Waves() { return BattleScene.LevelConfig.stages[0].waves; }
    static int Count(WaveInfo w) { return w.Left.Concat(w.Right).Sum(g => g.num); }
    /// <summary>
    /// A mob counts as on the right only when its world x is above 0.
    /// </summary>
    static int OnRight() { return Mobs().Count(m => m.transform.position.x > 0); }

    static BattleController Start()
    {
        Random.InitState(1);
        BattleScene.Build();
        // After this one Step the first wave is already on the field, as the first test's radius
        // count shows.
        Scene.Step();
        return BattleController.instance;
    }

    [Fact]
    public void BattleFromGameControllerSpawnsWavesAndIsWon()
    {
        Scene.Clear();
        // The analytics log is emptied so that the Single lookup below finds only this battle's
        // levelPass line.
        QuabeRex.Analytics.Sent.Clear();
        var bc = Start();
        Assert.Equal(GameState.Running, bc.state);
        Assert.Equal(Count(Waves()[0]), bc.GetMobsInRadius(0, 100).Count);
        Assert.Equal("bgm_battle1", SoundManager.Instance.bgmSounds.source.clip.name);
        // At most 60 * 120 = 7200 steps, stopping as soon as the battle leaves Running, so a stuck
        // battle fails the Finished check instead of looping forever.
        for (int i = 0; i < 60 * 120 && bc.state == GameState.Running; i++) Scene.Step();
        Assert.Empty(Scene.Errors);
        Assert.Equal(GameState.Finished, bc.state);
        Assert.Empty(Mobs());
        // CurrentWave ends one past the last wave, e.g. 4 after a stage with three waves.
        Assert.Equal(Waves().Length + 1, BattleScene.WaveGenerator.CurrentWave);
        Assert.Equal(1, User.Instance.GetLevelPassedTimes(1));
        // Drops of the killed mobs are collected once the battle is over; then the exit is tracked
        // with all of them, and the game leaves the battle and its music.
        Assert.True(GameController.Instance.IsInBattleEnv);
        Scene.Run(3);
        var st = bc.BattleStats;
        Assert.True(st.coinCollect > 0);
        // The tracked line carries the three collected amounts as index.value pairs between bars,
        // e.g. |0.35,2.1,3.0| for 35 coins, 1 diamond and no weapon pieces.
        Assert.Contains($"|0.{st.coinCollect},2.{st.diamondCollect},3.{st.weaponPieceCollect}|", QuabeRex.Analytics.Sent.Single(l => l.StartsWith("Track: levelPass")));
        Assert.False(GameController.Instance.IsInBattleEnv);
        Assert.Equal("bgm_menu", SoundManager.Instance.bgmSounds.source.clip.name);
    }

    [Fact]
    public void DeadMobsLeaveTheQueriesWhichKeepTheOrderMobsCameIn()
    {
        Scene.Clear();
        var bc = Start();
        var mob = Mobs()[0];
        mob.TakeHit(new DamageResultData(1000, false));
        mob.TakeHit(new DamageResultData(1000, false));
        // Two 1000-point hits remove the mob from GetMobsInRadius at once, with no Step in
        // between.
        Assert.Equal(Count(Waves()[0]) - 1, bc.GetMobsInRadius(0, 100).Count);
        Assert.Single(Object.FindObjectsOfType<ParticleScaler>());
        foreach (var m in Mobs()) m.TakeHit(new DamageResultData(1000, false));
        Scene.Step(); // wave 2 comes
        // After all wave-1 mobs are hit, one Step brings wave 2, and the radius query lists its
        // mobs in the same order FindObjectsOfType gives them.
        Assert.Equal(Mobs().Select(m => m.gameObject), bc.GetMobsInRadius(0, 100).Cast<GameObject>());
    }

    [Fact]
    public void TowerDeathLosesTheTurnAndALaterTurnStartsClean()
    {
        Scene.Clear();
        var bc = Start();
        // With the tower holding fire, wave 1 walks up to it and attacks it down.
        BattleScene.Tower.Disable();
        // At most 3600 steps; with the tower silent the battle ends lost while the whole of wave 1
        // is still alive and attacking.
        for (int i = 0; i < 60 * 60 && bc.state == GameState.Running; i++) Scene.Step();
        Assert.Equal(GameState.Finished, bc.state);
        Assert.Contains(Mobs(), m => m.IsDoingAction(MobActionType.Attack));
        Assert.False(BattleScene.Tower.glowingBall.activeSelf);
        Assert.Equal(0, User.Instance.GetLevelPassedTimes(1));
        Assert.Equal(Count(Waves()[0]), Mobs().Length);

        var stats = bc.BattleStats;
        // StartBattle(false) starts the next turn: the turn counter goes to 2, the same
        // BattleStats object is kept and the tower is lit again.
        bc.StartBattle(false);
        Scene.Step();
        Assert.Equal(GameState.Running, bc.state);
        Assert.Equal(2, ResurrectionManager.Instance.CurrentTurn);
        Assert.Same(stats, bc.BattleStats);
        Assert.True(BattleScene.Tower.glowingBall.activeSelf);
        // The mobs of the lost turn are gone; wave 1 came again.
        Assert.Equal(Count(Waves()[0]), Mobs().Length);
        Assert.Empty(Scene.Errors);
    }

    [Fact]
    public void MobWaveGeneratorSpawnsLevelWavesAndForcedWaves()
    {
        Scene.Clear();
        BattleScene.Build();
        var gen = BattleScene.WaveGenerator;
        gen.Reset();
        int waves = 0;
        while (gen.GenerateNextWaveMobs()) waves++;
        int all = Waves().Sum(Count);
        Assert.Equal(Waves().Length, waves);
        Assert.Equal(all, BattleController.instance.GetMobsInRadius(0, 100).Count);

        // The forced wave counts stage and wave from 1: level 1, stage 1, wave 2 brings
        // Waves()[1], the second wave of stages[0], even after the level's own waves are used up.
        gen.forceWave = new ForcedWave { enabled = true, level = 1, stage = 1, wave = 2 };
        Assert.True(gen.GenerateNextWaveMobs());
        Assert.Equal(all + Count(Waves()[1]), Mobs().Length);

        int right = OnRight(), runners = Mobs().Count(m => m.name == "Runner(Clone)");
        // By prefab key, 3 mobs of key 1 come, all Runners here, and leftOnly leaves the count on
        // the right unchanged.
        gen.forceWave = new ForcedWave { enabled = true, mode = ForcedWave.ForceWaveMode.ByPrefabKey, prefabKey = 1, num = 3, leftOnly = true };
        Assert.True(gen.GenerateNextWaveMobs());
        Assert.Equal(runners + 3, Mobs().Count(m => m.name == "Runner(Clone)"));
        Assert.Equal(right, OnRight());
    }

    static void MobGen(DevelopMode mode)
    {
        BattleScene.Build();
        // The wave generator is switched off so every mob comes from the MobGenerator built here,
        // which borrows the wave generator's first two prefabs.
        BattleScene.WaveGenerator.disabled = true;
        var mg = new GameObject("MobGenerator").AddComponent<MobGenerator>();
        mg.mobPrefabs = BattleScene.WaveGenerator.mobPrefabs.Take(2).ToArray();
        mg.bossPrefab = BattleScene.BossPrefab;
        mg.spawns = new Spawns { mobLeft = new GameObject(), mobRight = new GameObject() };
        var points = new GameObject().transform; // the points lie at y = 0 under a parent at y = -3
        points.position = new Vector3(0, -3, 0);
        // Each spawn point is placed at world y 0 first; SetParent keeps world positions by
        // default, so under the parent at y -3 the points end with local y 3 and world y 0.
        foreach (var (p, x) in new[] { (mg.spawns.mobLeft, -6), (mg.spawns.mobRight, 6) }) { p.transform.position = new Vector3(x, 0, 0); p.transform.SetParent(points); }
        mg.tower = BattleScene.Tower;
        mg.mobAmountPerWave = 2;
        mg.maxWaveCount = 2;
        mg.developMode = mode;
        // This Step lets the generator start; in OnlyLeft mode with ForcedType 1 it has already
        // spawned two Runners by then.
        Scene.Step();
    }

    [Fact]
    public void MobGeneratorFollowsItsDevelopMode()
    {
        Scene.Clear();
        MobGen(new DevelopMode { OnlyOneEnemy = true, ForcedType = -1 });
        Scene.Step();
        Scene.Step();
        // OnlyOneEnemy gives two mobs after two more steps, exactly one of them right of x 0.
        Assert.Equal(2, Mobs().Length);
        Assert.Equal(1, OnRight());
        Assert.Equal(GameState.Running, BattleController.instance.state);

        Scene.Clear();
        MobGen(new DevelopMode { OnlyLeft = true, ForcedType = 1 });
        Assert.Equal(new[] { "Runner(Clone)", "Runner(Clone)" }, Mobs().Select(m => m.name));
        Scene.Step();
        Scene.Step();
        // Two steps later a Colossus joins the two Runners, and with OnlyLeft none of the three is
        // right of x 0.
        Assert.Equal(new[] { "Colossus(Clone)", "Runner(Clone)", "Runner(Clone)" }, Mobs().Select(m => m.name).OrderBy(n => n));
        Assert.Equal(0, OnRight());
        // Every mob stands within 1 of world y 0, where the spawn points are, not near the
        // parent's y -3.
        Assert.All(Mobs(), m => Assert.InRange(m.transform.position.y, -1, 1));
        Assert.Empty(Scene.Errors);
    }
}
