using UnityEngine;

/// <summary>
/// Turns damage data into the harm of a hit.
/// </summary>
public static class DamageSystem
{
	/// <summary>
	/// The hero's harm per hit, before crits, at the player's hero level.
	/// </summary>
	public static float CurrentHeroDamage
	{
		get
		{
			var info = Config.Get<HeroConfig>().GetLevelInfo(User.Instance.HeroLevel);
			return GetBaseHarm(info.attackData.damage);
		}
	}

	/// <summary>
	/// The attack bonus a level's prop gives; every other value is 0. The prop names the value it
	/// sets: "baseHarmAppendRate", "critRate", "critHarmRate" or "attackSpeedAppendRate".
	/// </summary>
	public static AttackData GetAttackDataFromProp(PropValue prop)
	{
		var data = new AttackData(new DamageData(0, 0, 0, 0), new AttackSpeedData(0, 0));
		switch (prop.name)
		{
		case "baseHarmAppendRate":
			data.damage.baseHarm.baseHarmAppendRate = prop.value;
			break;
		case "critRate":
			data.damage.critRate = prop.value;
			break;
		case "critHarmRate":
			data.damage.critHarmRate = prop.value;
			break;
		case "attackSpeedAppendRate":
			data.speed.attackSpeedAppendRate = prop.value;
			break;
		default:
			Debug.LogWarning("DamageSystem\tunknown prop\t" + prop.name);
			break;
		}
		return data;
	}

	/// <summary>
	/// The harm one hit of the data does: baseHarm * (1 + baseHarmAppendRate), and with a chance of
	/// critRate a critical hit that adds critHarmRate of it.
	/// </summary>
	public static DamageResultData GetDamageResult(DamageData data)
	{
		var harm = GetBaseHarm(data);
		var crit = Random.value < data.critRate;
		if (crit)
		{
			harm *= 1 + data.critHarmRate;
		}
		return new DamageResultData(harm, crit);
	}

	static float GetBaseHarm(DamageData data)
	{
		return data.baseHarm.baseHarm * (1 + data.baseHarm.baseHarmAppendRate);
	}
}
