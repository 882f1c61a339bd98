/*
 * A diamond drop that flies to the UI diamond slot when collected. It credits DiamondNum to the
 * user and the battle stats.
 */
using UnityEngine;

public class DiamondInBattle : BaseBattleItem {
    public int DiamondNum {
        get;
        set;
    }

	protected override void OnEnable () {
		base.OnEnable();
		// Set after base.OnEnable, so this half-second value is the one in effect.
		preCollectableTime = .5f;
	}
	
    protected override void OnGetCollected() {
        CommonFly(FlyDestination, 40);
    }

    protected override void UpdateData() {
        User.Instance.AddGoodsSimply(SystemItemType.Diamond, (ulong)DiamondNum);
        BattleController.instance.BattleStats.diamondCollect += DiamondNum;
    }

    public override void AutoCollect () {
        CommonFly(commonExitPoint, 40, false);
    }
}
