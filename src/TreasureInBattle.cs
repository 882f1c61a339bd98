/*
 * A treasure chest pickup. Collecting it adds a chest to the treasure manager and marks the turn's
 * chest as collected.
 */
using UnityEngine;

public class TreasureInBattle : BaseBattleItem {
    protected override void OnGetCollected() {
        UpdateData();
        RemoveSelf();
    }

    protected override void UpdateData() {
        TreasureManager.Instance.AddTreasure(new TreasureChest());
        BattleController.instance.BattleStatsOnTurn.chestCollect = true;
    }

    public override void AutoCollect () {
        CommonFly(commonExitPoint, 40, false);
    }
}
