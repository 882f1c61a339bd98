using System;

/// <summary>
/// One batch of a wave: num mobs of mobPrefabs[prefabKey] from spawn point genePosIndex (1-based),
/// spaced intervalIndex apart, of a size within size, with info (or none).
/// </summary>
[Serializable]
public class MobGenerateInfo
{
	public int genePosIndex;
	public int prefabKey;
	public int intervalIndex;
	public Section size;
	public int num;
	public MobBasicInfo info;
}
