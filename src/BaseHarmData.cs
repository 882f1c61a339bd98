using System;

/// <summary>
/// The harm of a hit before crits: baseHarm raised by baseHarmAppendRate (0.5 = +50%).
/// </summary>
[Serializable]
public class BaseHarmData
{
	public float baseHarm;
	public float baseHarmAppendRate;

	public BaseHarmData(float baseHarm, float baseHarmAppendRate)
	{
		this.baseHarm = baseHarm;
		this.baseHarmAppendRate = baseHarmAppendRate;
	}
}
