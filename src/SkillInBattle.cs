/*
 * A skill pickup that registers its skill with the battle and is then destroyed, not pooled.
 */
using UnityEngine;

public class SkillInBattle : BaseBattleItem {
    public HeroSkillType type;

    protected override void OnGetCollected () {
        BattleController.instance.RegisterSkill(type);
        Destroy(this.gameObject);
    }
}
