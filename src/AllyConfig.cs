/// <summary>
/// The config of an ally the player levels up (hero, tower): a level table.
/// </summary>
public abstract class AllyConfig : Config
{
	public abstract int MaxLevel { get; }

	public abstract AllyLevelInfo GetLevelInfo(int level);
}
