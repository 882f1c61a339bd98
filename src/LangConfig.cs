using System;

/// <summary>
/// One text of the game's language table.
/// </summary>
[Serializable]
public class LangEntry
{
	public string key;
	public string value;
}

/// <summary>
/// The display texts, by key.
/// </summary>
public class LangConfig : Config
{
	public LangEntry[] entries;

	/// <summary>
	/// The text for the key; a key with no text gives the key itself.
	/// </summary>
	public string Get(string key)
	{
		foreach (var entry in entries)
		{
			if (entry.key == key)
			{
				return entry.value;
			}
		}
		return key;
	}
}
