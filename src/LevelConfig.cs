/// <summary>
/// The stages of every level and their waves, as the scene holds them.
/// </summary>
public class LevelConfig : Config
{
	public StageInfo[] stages;

	/// <summary>
	/// The stage of that level and number, or null when the scene holds none.
	/// </summary>
	public StageInfo GetStage(int level, int stage)
	{
		foreach (var info in stages)
		{
			if (info.level == level && info.stage == stage)
			{
				return info;
			}
		}
		return null;
	}

	/// <summary>
	/// Wave numbers are 1-based: wave 1 is the stage's first wave.
	/// </summary>
	public WaveInfo GetWaveInfo(int level, int stage, int wave)
	{
		return GetStage(level, stage).waves[wave - 1];
	}

	/// <summary>
	/// The number of waves of the stage.
	/// </summary>
	public int GetMaxWave(int level, int stage)
	{
		return GetStage(level, stage).waves.Length;
	}
}
