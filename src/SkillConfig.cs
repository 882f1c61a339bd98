/*
 * Holds per-level stats for each hero skill and rebuilds them from a spreadsheet. UpdateConfig
 * reads one row per level and splits each row's columns across five skill entries. It then sorts
 * each entry's levels, applies hero-level limits parsed from a cell of a second worksheet, and
 * logs an error when the level count does not match the last level. Lookups scan heroSkillInfos
 * linearly by type.
 */
using System.Collections.Generic;
using QuabeRex.GoogleAPI;
using UnityEngine;

[System.Serializable]
public class SkillLevelInfo
{
	public int level;
	public float damage;
	public float duration;
	public ulong cost;
	public float extra;
}

[System.Serializable]
public class HeroSkillInfo
{
	public HeroSkillType type;
	public int limitHerolevel;
	public List<SkillLevelInfo> infos;
	
	public SkillLevelInfo GetLevelInfo(int level)
	{
		// Levels are 1-based, so level 1 maps to infos[0]. Zero, negative values and values past
		// the end of the list return null. The mapping relies on infos being sorted by level,
		// which UpdateConfig ensures.
		return level > 0 && level <= infos.Count ? infos[level - 1] : null;
	}
}

public class SkillConfig : Config
{
	public List<HeroSkillInfo> heroSkillInfos;

	/// <summary>
	/// Returns the entry for type, appending a new empty one to heroSkillInfos when none exists, so
	/// each type is stored once.
	/// </summary>
	HeroSkillInfo GetHeroSkillInfoOrInit(HeroSkillType type)
	{
		var info = GetHeroSkillInfo(type);
		if(info == null)
		{
			info = new HeroSkillInfo();
			info.type = type;
			info.infos = new List<SkillLevelInfo>();
			heroSkillInfos.Add(info);
		}
		return info;
	}
	
	public HeroSkillInfo GetHeroSkillInfo(HeroSkillType type)
	{
		foreach(var info in heroSkillInfos)
		{
			if( info.type == type)
			{
				return info;
			}
		}
		return null;
	}

	public SkillLevelInfo GetLevelInfo(HeroSkillType type, int level)
	{
		var skillInfo = GetHeroSkillInfo(type);
		if(skillInfo != null)
		{
			return skillInfo.GetLevelInfo(level);
		}
		return null;
	}
	
	public override void UpdateConfig (MTSpreadsheet doc)
	{
		// Starting from an empty list makes a reload replace the earlier data rather than append
		// to it.
		heroSkillInfos = new List<HeroSkillInfo>();
		
		var skillUpgradeWs = doc.GetWorksheet("技能成长");
		var rc = skillUpgradeWs.RowCount;
		// Data rows start at row 3, and reading stops at the first row whose column 1 is empty.
		for(int r = 3; r <= rc; ++r)
		{
			if(!skillUpgradeWs.HasCell(r, 1))
			{
				break;
			}
			// The level comes from the row's position, not from a cell: row 3 is level 1 and row 4
			// is level 2.
			var level = r - 2;
			//狂暴
			{
				// Each skill reads its own block of consecutive columns. Enrage and Freeze also
				// read an extra value; the other skills leave extra at 0.
				var info = GetHeroSkillInfoOrInit(HeroSkillType.Enrage);
				var levelInfo = new SkillLevelInfo();
				levelInfo.level = level;
				levelInfo.damage = skillUpgradeWs.GetFloatValue(r, 2);
				levelInfo.extra = skillUpgradeWs.GetFloatValue(r, 3);
				levelInfo.duration = skillUpgradeWs.GetFloatValue(r, 4);
				levelInfo.cost = (ulong)skillUpgradeWs.GetIntValue(r, 5);
				info.infos.Add(levelInfo);
			}
			//爆炸
			{
				var info = GetHeroSkillInfoOrInit(HeroSkillType.Explosion);
				var levelInfo = new SkillLevelInfo();
				levelInfo.level = level;
				levelInfo.damage = skillUpgradeWs.GetFloatValue(r, 6);
				levelInfo.duration = skillUpgradeWs.GetFloatValue(r, 7);
				levelInfo.cost = (ulong)skillUpgradeWs.GetIntValue(r, 8);
				info.infos.Add(levelInfo);
			}
			//冰冻
			{
				var info = GetHeroSkillInfoOrInit(HeroSkillType.Freeze);
				var levelInfo = new SkillLevelInfo();
				levelInfo.level = level;
				levelInfo.damage = skillUpgradeWs.GetFloatValue(r, 9);
				levelInfo.extra = skillUpgradeWs.GetFloatValue(r, 10);
				levelInfo.duration = skillUpgradeWs.GetFloatValue(r, 11);
				levelInfo.cost = (ulong)skillUpgradeWs.GetIntValue(r, 12);
				info.infos.Add(levelInfo);
			}
			//神圣护盾
			{
				var info = GetHeroSkillInfoOrInit(HeroSkillType.HolyShield);
				var levelInfo = new SkillLevelInfo();
				levelInfo.level = level;
				levelInfo.damage = skillUpgradeWs.GetFloatValue(r, 13);
				levelInfo.duration = skillUpgradeWs.GetFloatValue(r, 14);
				levelInfo.cost = (ulong)skillUpgradeWs.GetIntValue(r, 15);
				info.infos.Add(levelInfo);
			}
			//黑洞
			{
				var info = GetHeroSkillInfoOrInit(HeroSkillType.BlackHole);
				var levelInfo = new SkillLevelInfo();
				levelInfo.level = level;
				levelInfo.damage = skillUpgradeWs.GetFloatValue(r, 16);
				levelInfo.duration = skillUpgradeWs.GetFloatValue(r, 17);
				levelInfo.cost = (ulong)skillUpgradeWs.GetIntValue(r, 18);
				info.infos.Add(levelInfo);
			}
		}
		
		var mainWs = doc.GetWorksheet("通用");
		var limits = ParseArray<int>(mainWs, "C21");
		foreach(var info in heroSkillInfos)
		{
			info.infos.Sort(delegate(SkillLevelInfo x, SkillLevelInfo y) {
				if (x == null && y == null) return 0;
				else if (x == null) return -1;
				else if (y == null) return 1;
				else return x.level.CompareTo(y.level);
			});
			// The skill type's enum value indexes the parsed limits array. Types beyond the
			// array's length keep limitHerolevel at 0.
			int idx = (int)info.type;
			if(idx < limits.Length && idx >= 0)
			{
				info.limitHerolevel = limits[idx];
			}
		}
		
		foreach(var info in heroSkillInfos)
		{
			var count = info.infos.Count;
			// After sorting, the last level must equal the entry count; for example, 10 entries
			// must end at level 10.
			if(count != info.infos[count - 1].level)
			{
				Debug.LogError("SkillConfig\terror");
			}
		}
		Refresh(gameObject);
	}
}
