using System;

/// <summary>
/// An ally's attack: what each hit deals and how often it hits.
/// </summary>
[Serializable]
public class AttackData
{
	public DamageData damage;
	public AttackSpeedData speed;

	public AttackData(DamageData damage, AttackSpeedData speed)
	{
		this.damage = damage;
		this.speed = speed;
	}

	/// <summary>
	/// Keeps the larger of each value of this and other.
	/// </summary>
	public void UpdatePropMax(AttackData other)
	{
		damage.baseHarm.baseHarm = Math.Max(damage.baseHarm.baseHarm, other.damage.baseHarm.baseHarm);
		damage.baseHarm.baseHarmAppendRate = Math.Max(damage.baseHarm.baseHarmAppendRate, other.damage.baseHarm.baseHarmAppendRate);
		damage.critRate = Math.Max(damage.critRate, other.damage.critRate);
		damage.critHarmRate = Math.Max(damage.critHarmRate, other.damage.critHarmRate);
		speed.attackInterval = Math.Max(speed.attackInterval, other.speed.attackInterval);
		speed.attackSpeedAppendRate = Math.Max(speed.attackSpeedAppendRate, other.speed.attackSpeedAppendRate);
	}
}
