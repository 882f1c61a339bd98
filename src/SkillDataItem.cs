/*
 * Plain holders for a skill's damage and buffs, optionally paired with a target.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillDataItem{
	public DamageData damageData;
	public List<Buff> buffs = new List<Buff>();
}

public class TargetSkillDataItem{
	public GameObject target;
	public SkillDataItem item;
}
