/*
 * A resurrection stone. When collected, it turns off physics, moves under the UI parent and eases
 * toward its slot, and Arrived turns true when it gets there. BattleItemGenerator keeps it across
 * turns and snaps it into place with QuickSetPos.
 */
using UnityEngine;
using System.Collections;

public class ReStoneInBattle : BaseBattleItem {
    public bool Arrived {
        get;
        set;
    }

    public bool Collected {
        get;
        set;
    }

    protected override void OnEnable() {
        base.OnEnable();
        
        this.Arrived = false;
        this.Collected = false;

        // Only a stone parented directly under the battle controller marks the turn's stone as
        // collected.
        if (this.gameObject.transform.parent == BattleController.instance.gameObject.transform) {
            BattleController.instance.BattleStatsOnTurn.reStoneCollect = true;
        }
    }

    protected override void OnGetCollected() {
        DoFly();
    }

    private void DoFly() {
        Collected = true;

        // stone 有可能掉在地上一次就自动被收走  this is to fix.
        stopCheckSuicide = true;

        DisablePhysics();
        this.transform.SetParent(BaseBattleItem._uiParent.transform);
        StartCoroutine(DoStoneFlyEffect(FlyDestination));
    }

    public override void AutoCollect () {
        // Collected stops a second flight.
        if (Collected) { return; }
        DoFly();
    }

    IEnumerator DoStoneFlyEffect(Vector2 dest) {
        float speedIndex = 6f;
        while (Vector2.Distance(transform.localPosition, dest) > 1f) {
            Vector2 direction = dest - (Vector2)transform.localPosition;
            // Each frame the stone covers 6 × distance × deltaTime, at least 1 unit: from 300
            // units away at 60 fps it moves 30. It snaps into place once within 1 unit.
            float speed = Mathf.Max(1f, direction.magnitude * speedIndex * Time.deltaTime);
            Vector2 distMoved = direction.normalized * speed;
            transform.localPosition += new Vector3(distMoved.x, distMoved.y);
            yield return null;
        }
        Arrived = true;
        transform.localPosition = dest;
    }

    public void QuickSetPos() {
        transform.localPosition = FlyDestination;
    }
}
