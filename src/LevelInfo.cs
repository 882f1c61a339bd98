using System;

/// <summary>
/// One row of a level table: the level and what upgrading at it costs.
/// </summary>
[Serializable]
public class LevelInfo
{
	public int level;
	public ulong cost;
}
