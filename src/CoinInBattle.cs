/*
 * A loose coin. After touching FricGround, it is picked up when the hero comes within 0.5 units,
 * flies to the UI coin slot and plays the collect sound. UpdateData adds Cost, truncated to a
 * whole number, to the user and the battle stats.
 */
using UnityEngine;

public class CoinInBattle : BaseBattleItem {
    public float Cost {
        get;
        set;
    }

    GameObject heroObj;
    bool collectable = false;

    protected override void OnEnable() {
        base.OnEnable();
        collectable = false;

        heroObj = GameObject.FindGameObjectWithTag("Hero");
        // Collision with the hero is ignored, so the hero never pushes the coin; pickup is by
        // distance.
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), heroObj.GetComponent<Collider2D>(), true);
    }

    protected override void Update () {
        base.Update();

        if (collectable && Vector2.Distance(heroObj.transform.position, transform.position) < 0.5f) {
            OnGetCollected();
        }
    }

    protected override void OnGetCollected() {
        collectable = false;
        CommonFly(FlyDestination, 40);
        SoundManager.Instance.PlaySound(SoundManager.Instance.collectCoin);
    }

    protected override void UpdateData() {
        User.Instance.AddGoodsSimply(SystemItemType.Coin, (ulong)Cost);
        BattleController.instance.BattleStats.coinCollect += (ulong)Cost;
    }

    protected override void OnCollisionEnter2D (Collision2D col) {
        if (!collectable && col.gameObject.tag == "FricGround") {
            collectable = true;
        }
    }

    public override void AutoCollect () {
        collectable = false;
        CommonFly(commonExitPoint, 40, false);
    }
}
