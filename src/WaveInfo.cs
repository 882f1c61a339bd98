using System;
using System.Collections.Generic;

/// <summary>
/// The mob batches of one wave, on the left and on the right side.
/// </summary>
[Serializable]
public class WaveInfo
{
	public List<MobGenerateInfo> Left = new List<MobGenerateInfo>();
	public List<MobGenerateInfo> Right = new List<MobGenerateInfo>();
}
