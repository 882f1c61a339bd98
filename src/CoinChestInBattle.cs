/*
 * A coin chest dropped by a mob. It becomes collectable after touching ground tagged FricGround
 * and opens when the hero comes within 0.5 units. It then bursts into 6 to 11 coins through
 * BattleItemGenerator.GenerateCoinAsFountain.
 */
using UnityEngine;

public class CoinChestInBattle : BaseBattleItem {
    public int CoinValue {
        get;
        set;
    }

    bool collectable = false;
    bool caseOpened = false;

    GameObject heroObj;

    /// <summary>
    /// Pooled objects come back through OnEnable, so state is reset here: the case is closed, it is
    /// not collectable and alpha is back at 1.
    /// </summary>
    protected override void OnEnable() {
        base.OnEnable();
        collectable = false;
        OpenCase(false);

        heroObj = GameObject.FindGameObjectWithTag("Hero");
        // The hero passes through the chest, and pickup is checked by distance in Update.
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), heroObj.GetComponent<Collider2D>(), true);

        SpriteRenderer[] srs = gameObject.GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < srs.Length; i++) {
            srs[i].color = new Color(srs[i].color.r, srs[i].color.g, srs[i].color.b, 1);
        }
    }

    protected override void Update() {
        base.Update();
        if (collectable && Vector2.Distance(heroObj.transform.position, transform.position) < 0.5f) {
            OnGetCollected();
        }
    }

    void OpenCase(bool open) {
        caseOpened = open;
        // Child 0 shows the open case and child 1 the closed one.
        transform.GetChild(0).gameObject.SetActive(open);
        transform.GetChild(1).gameObject.SetActive(!open);
    }

    protected override void OnGetCollected() {
        collectable = false;
        OpenCase(true); // 更改箱子状态

        // From 6 to 11 coins; CoinValue/itemNum uses integer division, and what the coins can't
        // share evenly is credited at once.
        int itemNum = Random.Range(6, 12);
        if (CoinValue < itemNum && CoinValue > 0) {
            itemNum = CoinValue;
        }

        // Example: a CoinValue of 20 with 6 coins gives 3 per coin and credits 2 at once. A
        // CoinValue of 0 gives coins worth 0.
        float costForEachCoinItem = CoinValue / itemNum;
        ulong rest = (ulong)(CoinValue % itemNum);
        User.Instance.AddGoodsSimply(SystemItemType.Coin, rest);
        BattleController.instance.BattleStats.coinCollect += rest;

        Vector2 genePos = new Vector2(transform.position.x, transform.position.y + .2f);

        BattleItemGenerator.Instance.GenerateCoinAsFountain(genePos, BattleItemType.Coin, costForEachCoinItem, itemNum);
        RemoveSelf(1);
    }

    protected override void OnCollisionEnter2D (Collision2D col) {
        if (!collectable && col.gameObject.tag == "FricGround") {
            collectable = true;
        }
    }

    public override void AutoCollect () {
        // An opened chest has already paid out, so this stops a second credit.
        if (caseOpened) { return; }

        // The full value is credited here; the coins spawned below are worth 0 and only show the
        // burst.
        User.Instance.AddGoodsSimply(SystemItemType.Coin, (ulong)CoinValue);
        BattleController.instance.BattleStats.coinCollect += (ulong)CoinValue;

        collectable = false;
        OpenCase(true);

        int itemNum = Random.Range(6, 12);

        Vector2 genePos = new Vector2(transform.position.x, transform.position.y + .2f);
        BattleItemGenerator.Instance.GenerateCoinAsFountain(genePos, BattleItemType.Coin, 0f, itemNum);

        RemoveSelf(1);        
    }
}
