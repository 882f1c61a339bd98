/*
 * Covers player-side services: the cheat panel and its credits, every tracker event and the
 * analytics lines it sends, sound throttling and music settings, the revive-stone turn schedule,
 * relic lookups and the bounce helper. Fresh resets the user, UI data and sent analytics and
 * redirects the console into _log, so tests can read logged lines; Dispose restores the console
 * after each test. Tracker builds a game object with a hero config and a level controller, kept
 * inactive until all three are added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuabeRex;
using UnityEngine;
using Xunit;

public class PlayerTests : IDisposable
{
    /// <summary>
    /// The original console writer, kept so Dispose can undo the redirection done by Fresh.
    /// </summary>
    static readonly TextWriter _console = Console.Out;
    static StringWriter _log;

    public void Dispose()
    {
        Console.SetOut(_console);
    }

    // A fresh player and log; captures the console.
    static void Fresh()
    {
        Scene.Clear();
        User.ResetInstance();
        UIData.Clear();
        Analytics.Sent.Clear();
        _log = new StringWriter();
        Console.SetOut(_log);
    }

    // The tracker with the level controller and the hero config (harm 10 * 1.5) it reads.
    static Tracker Tracker()
    {
        var g = new GameObject("Game");
        g.SetActive(false);
        // Index 0 of the levels is null and only index 1 carries attack data.
        g.AddComponent<HeroConfig>().levels = new[] { null, new AllyLevelInfo { attackData = new AttackData(new DamageData(10, 0.5f, 0, 0), new AttackSpeedData(1, 0)) } };
        g.AddComponent<LevelController>();
        var t = g.AddComponent<Tracker>();
        g.SetActive(true);
        return t;
    }

    [Fact]
    public void CheatPanelIsRefusedAndCreditsThePlayer()
    {
        Fresh();
        var tracker = Tracker();
        var enter = new GameObject("enter");
        var box = new GameObject("box");
        var go = new GameObject("Cheat");
        go.SetActive(false);
        var cheat = go.AddComponent<Cheat>();
        cheat.enterButton = enter;
        cheat.cheatBox = box;
        go.SetActive(true);
        // Activating the panel logs a refusal with the tracker's id and hides both the enter
        // button and the box.
        Assert.Contains("CheatAuthorization: " + tracker.TrackId + " refused", _log.ToString());
        Assert.False(enter.activeSelf);
        Assert.False(box.activeSelf);

        cheat.ShowCheat();
        Assert.True(box.activeSelf);
        Assert.False(enter.activeSelf);
        cheat.CloseCheat();
        Assert.False(box.activeSelf);
        Assert.True(enter.activeSelf);

        // The three credits set diamonds to 999, lives to three above the maximum and pieces to
        // 9999, and each is recorded as a gotgoods line in call order.
        cheat.AddDiamond();
        cheat.AddHeart();
        cheat.AddPiece();
        Assert.Equal(999UL, User.Instance.Diamond);
        Assert.Equal(User.MAX_LIFE + 3, User.Instance.CurrentLife);
        Assert.Equal(9999UL, User.Instance.WeaponPieces);
        Assert.Equal(new[] {
            "Track: gotgoods 101 2|999|999|-1",
            "Track: gotgoods 101 1|3|8|-1",
            "Track: gotgoods 101 3|9999|9999|-1" }, Analytics.Sent);

        // Each call replaces the server time URL.
        cheat.UseCheatServerTime();
        Assert.Equal("http://dev-time.example:8085/time", ServerTime.Instance.ServerURL);
        cheat.UseNormalServerTime();
        Assert.Equal("https://api-time.example/time", ServerTime.Instance.ServerURL);
    }

    [Fact]
    public void EveryTrackerEventReachesTheAnalytics()
    {
        Fresh();
        var u = User.Instance;
        u.Level = 3;
        u.Stage = 5;
        u.Diamond = 7;
        u.Coin = 8;
        u.WeaponPieces = 9;
        u.CurrentLife = 1;
        u.TowerLevel = 2;
        u.FairyLevel = 3;
        u.CurrWeaponType = 2;
        u.SetWeaponLevel(2, 4);
        u.SetHeroSkillLevel(HeroSkillType.Explosion, 3);
        u.AddLevelPassed(3);
        u.AddLevelPassed(3);
        // 65 minutes offline: two lives back, five minutes carried over.
        u.LastLifeRegenTime = DateTime.UtcNow.AddMinutes(-65);
        var t = Tracker();

        // Login regenerates lives from the offline time set above.
        t.TrackLogin();
        Assert.Equal(3, u.CurrentLife);
        Assert.InRange((DateTime.UtcNow - u.LastLifeRegenTime).TotalMinutes, 4.9, 5.1);
        // Both durations appear truncated in the background line, as 12 and 100.
        t.TrackBackground(12.7, 100.2);
        t.TrackEnterMap(true);
        t.TrackLevelStart(true);
        var info = new BattleTrackInfo {
            challengeResult = 1, wave = 4, useStone = 1, heroSkillUsedNum = 6, skillsUsedNum = new[] { 1, 0, 2, 0, 0 },
            stats = new BattleStats { coinCollect = 10, diamondCollect = 2, weaponPieceCollect = 3 } };
        t.TrackLevelExit(true, info);
        info.challengeResult = 0;
        t.TrackLevelExit(false, info);
        t.TrackUseGoods(SystemItemType.Diamond, 10, 3);
        t.TrackGotGoods(SystemItemType.Coin, 5, 13, GotGoodsSourceVia.Shop);
        t.TrackUpgrade(1, 2, 3, 4);
        t.TrackPay("pack1", 100, 199, "USD", PaySourceVia.UITop);
        var two = new List<SystemItem> { new SystemItem(SystemItemType.Coin, 100), new SystemItem(SystemItemType.WeaponPiece, 5) };
        t.TrackUseDiamond(two, 50, 20, CostDiamondSourceVia.BuyCoin);
        t.TrackUseDiamond(two.GetRange(0, 1), 50, 20, CostDiamondSourceVia.BuyCoin);
        t.TrackOtherCost(new SystemItem(SystemItemType.Heart, 1), 10, 4, OtherCostSourceVia.OpenBox);
        t.TrackGuide(GuideType.WeaponLevelUp, 2);
        t.TrackVideoAd(VideoAdSupplierType.Applovin, VideoAdAction.GetAward, VideoAdSourceVia.Resurrect, two);

        // Parts shared by several expected lines; each expected entry matches one Track call
        // above, in call order.
        const string props = "7,8,9,3|15";
        const string exit = "|0.10,2.2,3.3|4|1|2.6|0.1,1.0,2.2,3.0,4.0";
        Assert.Equal(new[] {
            "Track: login 305 7,8,9,1|15|2",
            "Track: background 305 " + props + "|12|100",
            "Track: enterMap 305 0",
            "Track: levelStart 305 " + props + "|1,2,3|2.4|0,3,0,0,0|1|0",
            "Track: levelPass 305 " + props + "|1.2" + exit,
            "Track: levelEnd 305 " + props + "|0" + exit,
            "Track: usegoods 305 2|3|10.7",
            "Track: gotgoods 305 0|5|13|0",
            "Track: Upgrade 305 1|2|3|4",
            "Track: pay 305 pack1|100|199.USD|UITop",
            "Track: buyWithCash 305 Pack|1|30.20|BuyCoin|Coin.100,WeaponPiece.5",
            "Track: buyWithCash 305 Coin|100|30.20|BuyCoin|Coin.100",
            "Track: buyWhithToken 305 Heart|1|6.4|OpenBox|Heart.1",
            "Track: userGuide 305 0|WeaponLevelUp|2",
            "Track: ads 305 Applovin|GetAward|Resurrect|Coin.100,WeaponPiece.5" }, Analytics.Sent);
        Assert.Contains("FB: LogAppEvent login", _log.ToString());
        // The 199 passed to TrackPay appears as 1.99 in the purchase log.
        Assert.Contains("FB: LogPurchase 1.99 USD", _log.ToString());
    }

    [Fact]
    public void SoundsRespectSfxAndThrottleAndBgmFollowsTheSettings()
    {
        Fresh();
        var go = new GameObject("Sound");
        go.SetActive(false);
        var sound = go.AddComponent<SoundManager>();
        var source = go.AddComponent<AudioSource>();
        sound.bgmSounds = new BGMSounds { source = source, peripheral = new AudioClip("menu") };
        sound.hit = new AudioClip("hit");
        sound.heroAttack = new[] { new AudioClip("atk") };
        go.AddComponent<LevelController>();
        go.SetActive(true);
        // Start binds the music source to the Bgm setting; the clock passes the first 0.1 s.
        Scene.Run(0.2f);
        User.Instance.Bgm = false;
        Assert.False(source.enabled);
        User.Instance.Bgm = true;
        Assert.True(source.enabled);

        // Clears the log so only audio lines from here on are checked.
        _log.GetStringBuilder().Clear();
        sound.PlaySound(sound.hit);
        // Of the five plays, the second hit in the same frame, the second attack 0.05 s later and
        // the hit after Sfx is turned off leave no log line.
        sound.PlaySound(sound.hit);
        sound.PlayRandomSound(sound.heroAttack);
        Scene.Run(0.05f);
        sound.PlayRandomSound(sound.heroAttack);
        Scene.Run(0.06f);
        sound.PlaySound(sound.hit);
        User.Instance.Sfx = false;
        Scene.Run(0.2f);
        sound.PlaySound(sound.hit);
        Assert.Equal("Audio: play hit|Audio: play atk|Audio: play hit", string.Join("|",
            Array.FindAll(_log.ToString().Split('\n', StringSplitOptions.TrimEntries), l => l.StartsWith("Audio"))));

        // Outside the battle until the game has started it (the battle track: BattleTests).
        go.AddComponent<GameController>();
        // With GameController present but no battle started, the menu clip is chosen.
        sound.ChangeBgm();
        Assert.Equal("menu", source.clip.name);
    }

    [Fact]
    public void StoneTurnIsScheduledAndGenerateTimeFollowsIt()
    {
        Fresh();
        var go = new GameObject("Game");
        go.SetActive(false);
        var cfg = go.AddComponent<ResurrectionConfig>();
        // 2.7 truncates to two turns.
        cfg.resurrectionStoneDropSection = new Section { min = 2.7f, max = 2.7f };
        cfg.normalResurrectSection = new Section { min = 5, max = 5 };
        cfg.fastResurrectSection = new Section { min = 1, max = 1 };
        var rm = go.AddComponent<ResurrectionManager>();
        go.SetActive(true);
        Scene.Step();

        // The first turn has no stone, reports -1 and logs an error.
        rm.UpdateChallengeTurn();
        Assert.False(rm.WillGenerateStoneInThisTurn());
        Assert.Equal(-1, rm.GetGenerateTime());
        Assert.Contains("LogError: should not be here", _log.ToString());
        rm.UpdateChallengeTurn();
        Assert.True(rm.WillGenerateStoneInThisTurn());
        // Turn 2 is the stone turn with the normal 5 s time; the stone stays due on turn 3 with
        // the fast 1 s time until UpdateGenerateTurn marks it dropped.
        Assert.Equal(5, rm.GetGenerateTime());
        rm.UpdateChallengeTurn();
        Assert.True(rm.WillGenerateStoneInThisTurn());
        Assert.Equal(1, rm.GetGenerateTime());
        rm.UpdateGenerateTurn();
        Assert.False(rm.WillGenerateStoneInThisTurn());
    }

    [Fact]
    public void RelicsSystemAnswersKeysLookupsAndTotals()
    {
        Scene.Clear();
        var relics = RelicsSystem.Instance;
        Assert.Same(relics, RelicsSystem.Instance);
        // The key joins the two numbers with an underscore.
        Assert.Equal("3_2", relics.GetRelicKey(3, 2));
        Assert.Null(relics.GetRelic(3, 2));
        relics.UpdateRelicsTypeValueCount();
        // With no relics present, every type totals 0.
        Assert.Equal(0, relics.getValueCountByRelicType(RelicType.GemGainsAppendRate));
    }

    [Fact]
    public void BounceAwayPushesAtSpeedAwayFromTheOther()
    {
        Scene.Clear();
        var from = new GameObject("boss");
        var mob = new GameObject("mob");
        mob.transform.position = new Vector3(-1, 0, 0);
        var body = mob.AddComponent<Rigidbody2D>();
        body.mass = 2;
        // The mob at x -1 is pushed straight away from the boss at x 0 at speed 3, whatever its
        // mass of 2.
        Helper.BounceAway(mob, from, 0, 3);
        Assert.Equal(new Vector2(-3, 0), body.velocity);
        // Without a body nothing is pushed.
        Helper.BounceAway(from, mob, 90, 3);
    }
}
