/*
 * Builds tower stats per level from a spreadsheet in two passes. The first pass finds the highest
 * level and the last row that holds one. The second pass fills an array indexed directly by level
 * number. Property bonuses build up row by row through UpdatePropMax, so each level's harm rate
 * and attack speed include every bonus up to its row.
 */
using System.Linq;
using QuabeRex.GoogleAPI;
using UnityEngine;

public class TowerConfig : AllyConfig
{
	public AllyLevelInfo[] levels;

	public int maxLevel;
	
	public override int MaxLevel
	{
		get
		{
			return maxLevel;
		}
	}
	
	public override AllyLevelInfo GetLevelInfo(int level)
	{
        // Level 0 is rejected, so level 1 maps to levels[1]. With maxLevel 10, the array has 11
        // slots.
        if (level > 0 && levels.Length > level)
        {
			return levels[level];
		}
		
		return null;
	}
	
	public override void UpdateConfig (MTSpreadsheet doc)
	{
		var mainWorksheet = doc.GetWorksheet("通用");
		var attackInterval = mainWorksheet.GetFloatValue("C20");
		
		var wsFort = doc.GetWorksheet("成长");
        var rowCount = wsFort.RowCount;
        maxLevel = 1;
        var maxRow = 1;
        for(int r = 3; r <= rowCount; ++r)
		{
			if(!wsFort.HasCell (r,1))
			{
				continue;
			}
			var level = wsFort.GetIntValue(r, 1);
			maxLevel = System.Math.Max(maxLevel, level);
			maxRow = r;
		}
		levels = new AllyLevelInfo[maxLevel + 1];
		AttackData  cumulative = new AttackData(new DamageData(0, 0, 0, 0), new AttackSpeedData(0, 0));
		for(int r = 3; r <= maxRow; ++r)
		{
			var level = wsFort.GetIntValue(r, 1);
			var harm = wsFort.GetFloatValue(r, 7);
			var coinCost = wsFort.GetIntValue(r, 9);
			PropValue propAdd = null;
			if(wsFort.HasCell(r, 8))
			{
				propAdd = Config.ParsePropValue(wsFort, r, 8);
			}
			if(propAdd != null)
			{
				var newAttackData = DamageSystem.GetAttackDataFromProp(propAdd);
				cumulative.UpdatePropMax(newAttackData);
			}

			// Harm and the attack interval come from each row, while both rates come from the
			// running totals.
			var harmAppendRate = cumulative.damage.baseHarm.baseHarmAppendRate;
			var attackSpeed = cumulative.speed.attackSpeedAppendRate;
			var info = new AllyLevelInfo();
			info.level = level;
			info.cost = (ulong)coinCost;
			info.attackData = new AttackData(new DamageData(harm, harmAppendRate , 0 , 0),
			                                 new AttackSpeedData(attackInterval, attackSpeed));

			info.propAdd = propAdd;
			levels[level] = info;
		}
		
		Refresh(gameObject);
	}
}
