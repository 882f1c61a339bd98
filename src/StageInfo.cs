using System;

/// <summary>
/// A stage of a level: its drops, indexed by MobClassType, and its waves in order.
/// </summary>
[Serializable]
public class StageInfo
{
	public int level;
	public int stage;
	public Section[] coin;
	public Section[] coinInTreasure;
	public Section[] weaponPieces;
	public WaveInfo[] waves;
}
