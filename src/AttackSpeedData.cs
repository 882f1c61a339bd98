using System;

/// <summary>
/// How often an ally attacks: seconds between attacks, and the speed it gains on top
/// (0.5 = 1.5 times as fast).
/// </summary>
[Serializable]
public class AttackSpeedData
{
	public float attackInterval;
	public float attackSpeedAppendRate;

	public AttackSpeedData(float attackInterval, float attackSpeedAppendRate)
	{
		this.attackInterval = attackInterval;
		this.attackSpeedAppendRate = attackSpeedAppendRate;
	}

	/// <summary>
	/// The base interval, before attackSpeedAppendRate.
	/// </summary>
	public void GetAttackInterval(out float interval)
	{
		interval = attackInterval;
	}
}
