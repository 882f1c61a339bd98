using System;

/// <summary>
/// A level of an ally: its attack, and the bonus its row adds (null when the row adds none).
/// </summary>
[Serializable]
public class AllyLevelInfo : LevelInfo
{
	public AttackData attackData;
	public PropValue propAdd;
}
