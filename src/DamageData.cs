using System;

/// <summary>
/// What a hit deals: its base harm, the chance of a critical hit (critRate, 0 to 1) and the harm a
/// critical hit adds (critHarmRate, 1 = double harm).
/// </summary>
[Serializable]
public class DamageData
{
	public BaseHarmData baseHarm;
	public float critRate;
	public float critHarmRate;

	public DamageData(float baseHarm, float baseHarmAppendRate, float critRate, float critHarmRate)
	{
		this.baseHarm = new BaseHarmData(baseHarm, baseHarmAppendRate);
		this.critRate = critRate;
		this.critHarmRate = critHarmRate;
	}

	/// <summary>
	/// The sum of the parts: each value is the total of that value over all parts.
	/// </summary>
	public DamageData(DamageData[] parts) : this(0, 0, 0, 0)
	{
		foreach (var part in parts)
		{
			baseHarm.baseHarm += part.baseHarm.baseHarm;
			baseHarm.baseHarmAppendRate += part.baseHarm.baseHarmAppendRate;
			critRate += part.critRate;
			critHarmRate += part.critHarmRate;
		}
	}
}
