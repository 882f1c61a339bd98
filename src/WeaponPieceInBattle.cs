/*
 * A weapon piece pickup. Collecting it credits Num pieces to the user and the battle stats at once
 * and removes the item, with no flight to the UI.
 */
using UnityEngine;

public class WeaponPieceInBattle : BaseBattleItem {
    public ulong Num {
        get;
        set;
    }

    protected override void OnGetCollected() {
        UpdateData();
        RemoveSelf();
    }

    protected override void UpdateData() {
        User.Instance.AddGoodsSimply(
           SystemItemType.WeaponPiece,
           Num
       );
        BattleController.instance.BattleStats.weaponPieceCollect += Num;
    }

    public override void AutoCollect() {
        CommonFly(commonExitPoint, 40, false);
    }
}
