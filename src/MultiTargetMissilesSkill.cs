/*
 * Spawns missiles at a position and aims each one at a target, cycling through the targets when
 * there are more missiles than targets. The two ReleaseSkill overloads differ only in where each
 * missile's skill data comes from: one item per target, or a single item shared by all missiles.
 */
using UnityEngine;

public class MultiTargetMissilesSkill : MonoBehaviour {
	public GameObject missilePrefab;
	public int missilesCount;
	public bool adjustTargetNum;
	
	public int ReleaseSkill(TargetSkillDataItem[] targets, Vector3 postion){
		int ret = 0;
		if(null != missilePrefab && missilesCount > 0 && targets.Length > 0){
			// With adjustTargetNum set, 5 missiles and 2 targets fire 2 missiles; without it, all
			// 5 fire. The returned count includes clones that lack a TargetMissile.
			ret = adjustTargetNum ? Mathf.Min(targets.Length, missilesCount) : missilesCount;
			for(int i = 0; i < ret; ++i){
				GameObject go = Instantiate(missilePrefab, postion, Quaternion.identity) as GameObject;
				if(null != go){
					TargetMissile tm = go.GetComponent<TargetMissile>();
					if(null != tm){
						// With 5 missiles and 2 targets, missiles 0, 2 and 4 go to target 0 and
						// missiles 1 and 3 go to target 1.
						int targetIndex = i % targets.Length;
						tm.setTarget(targets[targetIndex].target, false);
						tm.Active = true;
						tm.SkillDataItem = targets[targetIndex].item;
					}
				}
			}
		}
		return ret;
	}
	
	public int ReleaseSkill(GameObject[] targets, Vector3 postion, SkillDataItem sameItem){
		int ret = 0;
		if(null != missilePrefab && missilesCount > 0 && targets.Length > 0){
			ret = adjustTargetNum ? Mathf.Min(targets.Length, missilesCount) : missilesCount;
			for(int i = 0; i < ret; ++i){
				GameObject go = Instantiate(missilePrefab, postion, Quaternion.identity) as GameObject;
				if(null != go){
					TargetMissile tm = go.GetComponent<TargetMissile>();
					if(null != tm){
						int targetIndex = i % targets.Length;
						tm.setTarget(targets[targetIndex], false);
						tm.Active = true;
						tm.SkillDataItem = sameItem;
					}
				}
			}
		}
		return ret;
	}
}
