/*
 * Feeds hand-made spreadsheets to Config components and checks which cell each value is read from,
 * plus a few pieces of game logic built on the read values. Doc pairs each sheet title with CSV
 * text, and Rows pads with empty lines so its first line lands on a chosen sheet row; a leading
 * ",," puts a value in column C. Configs are created on fresh GameObjects, and Config.Get then
 * returns that instance, as the first test checks.
 */
using System.Collections.Generic;
using System.Linq;
using QuabeRex.GoogleAPI;
using UnityEngine;
using Xunit;

public class ConfigTests
{
	static MTSpreadsheet Doc(params string[] titleCsv)
	{
		var doc = new MTSpreadsheet();
		for (int i = 0; i < titleCsv.Length; i += 2) doc.Add(titleCsv[i], titleCsv[i + 1]);
		return doc;
	}

	// CSV text whose first line is sheet row `first`.
	static string Rows(int first, params string[] lines)
	{
		// Rows(8, a, b) gives seven newlines, so a is row 8 and b row 9.
		return new string('\n', first - 1) + string.Join("\n", lines);
	}

	static T Cfg<T>() where T : Config
	{
		return new GameObject().AddComponent<T>();
	}

	[Fact]
	public void ResurrectionReadsSectionsFromC8ToC10()
	{
		Scene.Clear();
		var cfg = Cfg<ResurrectionConfig>();
		// Quoted pairs in C8 to C10 are split at the comma with spaces trimmed, so " 5 , 10" reads
		// as 5 and 10.
		cfg.UpdateConfig(Doc("通用", Rows(8, ",,\"1,3\"", ",,\" 5 , 10\"", ",,\"2.5,4\"")));
		Assert.Same(cfg, Config.Get<ResurrectionConfig>());
		Assert.Equal((1f, 3f), (cfg.resurrectionStoneDropSection.min, cfg.resurrectionStoneDropSection.max));
		Assert.Equal((5f, 10f), (cfg.normalResurrectSection.min, cfg.normalResurrectSection.max));
		Assert.Equal((2.5f, 4f), (cfg.fastResurrectSection.min, cfg.fastResurrectSection.max));
	}

	[Fact]
	public void SkillConfigReadsFiveSkillTablesAndLimits()
	{
		Scene.Clear();
		var cfg = Cfg<SkillConfig>();
		// Cell (row r, column c) holds (r - 2) * 100 + c: level * 100 + column.
		var rows = new[] { 3, 4 }.Select(r => string.Join(",", Enumerable.Range(1, 18).Select(c => (r - 2) * 100 + c)));
		// Row 3 holds level 1 (cells 101 to 118) and row 4 level 2 (201 to 218); the limits come
		// from C21 of the sheet given second.
		cfg.UpdateConfig(Doc("技能成长", Rows(3, rows.ToArray()), "通用", Rows(21, ",,\"3, 5,7\"")));

		Assert.Equal(5, cfg.heroSkillInfos.Count);
		var enrage = cfg.GetLevelInfo(HeroSkillType.Enrage, 2);
		// Enrage reads columns 2 to 5, so level 2 gives 202, 203, 204 and 205.
		Assert.Equal((2, 202f, 203f, 204f, 205UL), (enrage.level, enrage.damage, enrage.extra, enrage.duration, enrage.cost));
		var hole = cfg.GetLevelInfo(HeroSkillType.BlackHole, 1);
		// BlackHole reads columns 16 to 18, and Freeze's extra comes from column 10.
		Assert.Equal((116f, 117f, 118UL), (hole.damage, hole.duration, hole.cost));
		Assert.Equal(110f, cfg.GetLevelInfo(HeroSkillType.Freeze, 1).extra);
		// Levels outside the two rows given, here 3 and 0, return null.
		Assert.Null(cfg.GetLevelInfo(HeroSkillType.Freeze, 3));
		Assert.Null(cfg.GetLevelInfo(HeroSkillType.Freeze, 0));
		// The three limits in C21 go to the first three skill types in type order; the other two
		// stay 0.
		Assert.Equal(new[] { 3, 5, 7, 0, 0 }, cfg.heroSkillInfos.OrderBy(i => i.type).Select(i => i.limitHerolevel));
	}

	[Fact]
	public void TowerLevelsAccumulateBonusesRowByRow()
	{
		Scene.Clear();
		var cfg = Cfg<TowerConfig>();
		cfg.UpdateConfig(Doc("通用", Rows(20, ",,2"), "成长", Rows(3,
			"1,,,,,,10,,100",
			"2,,,,,,20,baseHarmAppendRate:0.5,200",
			"3,,,,,,30, attackSpeedAppendRate : 0.25,300",
			"4,,,,,,40,baseHarmAppendRate:0.2,400")));

		Assert.Equal(4, cfg.MaxLevel);
		Assert.Null(cfg.GetLevelInfo(0));
		Assert.Null(cfg.GetLevelInfo(5));
		var first = cfg.GetLevelInfo(1);
		Assert.Equal((100UL, 10f, 0f, 0f), (first.cost, first.attackData.damage.baseHarm.baseHarm,
			first.attackData.damage.baseHarm.baseHarmAppendRate, first.attackData.speed.attackSpeedAppendRate));
		var last = cfg.GetLevelInfo(4);
		Assert.Equal(("baseHarmAppendRate", 0.2f), (last.propAdd.name, last.propAdd.value));
		// Level 4 carries the bonuses of levels 2 and 3 (0.5 harm, 0.25 speed), while its own 0.2
		// shows only in propAdd.
		Assert.Equal((0.5f, 0.25f, 2f), (last.attackData.damage.baseHarm.baseHarmAppendRate,
			last.attackData.speed.attackSpeedAppendRate, last.attackData.speed.attackInterval));
	}

	[Fact]
	public void TheExampleSceneImportsTheShippedWorksheets()
	{
		Scene.Clear();
		BattleScene.Build();
		Assert.Equal(25f, Config.Get<TowerConfig>().GetLevelInfo(1).attackData.damage.baseHarm.baseHarm);
		Assert.Equal(500UL, Config.Get<SkillConfig>().GetLevelInfo(HeroSkillType.Freeze, 2).cost);
		Assert.Equal(8f, Config.Get<ResurrectionConfig>().normalResurrectSection.min);
	}

	[Fact]
	public void SystemItemTextsGoThroughLangConfig()
	{
		Scene.Clear();
		// Keys end in 0, 1 and 2, so Coin reads Cash, Diamond Piece and Heart Gem, and Resurrect,
		// having no entry for key 5, shows the key itself.
		Cfg<LangConfig>().entries = new[] { "Cash", "Piece", "Gem" }
			.Select((v, i) => new LangEntry { key = "shop.tab.text." + i, value = v }).ToArray();
		var items = new List<SystemItem> {
			new SystemItem(SystemItemType.Coin, 1500), new SystemItem(SystemItemType.Heart, 1999),
			new SystemItem(SystemItemType.Diamond, 2000000), new SystemItem(SystemItemType.Resurrect, 2) };
		// Large numbers are cut to one decimal, not rounded.
		Assert.Equal("1.5K Cash\r\n1.9K Gem\r\n2M Piece\r\n2 shop.tab.text.5", SystemItem.GetSystemItemsDes(items));
		// The track form joins type.amount pairs with commas, with the amounts not shortened.
		Assert.Equal("Coin.1500,Heart.1999,Diamond.2000000,Resurrect.2", SystemItem.GetSystemItemsTrackDes(items));
	}

	[Fact]
	public void CheatAddCoinGrantsHeroUpgradeCost()
	{
		Scene.Clear();
		User.ResetInstance();
		User.Instance.HeroLevel = 2;
		new GameObject().AddComponent<Tracker>();
		new GameObject().AddComponent<LevelController>();
		Cfg<HeroConfig>().levels = new[] { null, new AllyLevelInfo { cost = 100 }, new AllyLevelInfo { cost = 250 } };
		var go = new GameObject();
		// Cheat is added while its object is inactive so its two objects can be assigned before it
		// is enabled.
		go.SetActive(false);
		var cheat = go.AddComponent<Cheat>();
		cheat.enterButton = new GameObject();
		cheat.cheatBox = new GameObject();
		go.SetActive(true);
		// HeroLevel 2 picks index 2 of levels, so AddCoin grants 250 coins.
		cheat.AddCoin();
		Assert.Equal(250UL, User.Instance.Coin);
	}

	[Fact]
	public void DamageDataSumsPartsAndCritsAddTheirRate()
	{
		Scene.Clear();
		var sum = new DamageData(new[] { new DamageData(10, 0.5f, 0.5f, 0.5f), new DamageData(2, 0.5f, 0.5f, 0.5f) });
		// Parts add field by field: 10 + 2 = 12, and 0.5 + 0.5 = 1 for each rate.
		Assert.Equal((12f, 1f, 1f, 1f), (sum.baseHarm.baseHarm, sum.baseHarm.baseHarmAppendRate, sum.critRate, sum.critHarmRate));
		var hit = DamageSystem.GetDamageResult(sum);
		// With crit rate 1 the hit always crits: 12 * (1 + 1) * (1 + 1) = 48.
		Assert.Equal((48f, true), (hit.damage, hit.crit));
	}
}
