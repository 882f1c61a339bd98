/// <summary>
/// The hero's level table, as the scene holds it.
/// </summary>
public class HeroConfig : AllyConfig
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
		// As in TowerConfig: entries are indexed by the level number, index 0 is never returned.
		if (level > 0 && levels.Length > level)
		{
			return levels[level];
		}

		return null;
	}
}
