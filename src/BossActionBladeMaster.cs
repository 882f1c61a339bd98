/*
 * A blade strike spell. 1.3 seconds after the cast starts, it hits a hero found along the boss's
 * facing direction within a reach scaled from the boss width. The hero is slowed and bounced away.
 */
using UnityEngine;

public class BossActionBladeMaster : BossAction {
    private const float CAST_TIME = 1.3f;

    public GameObject explodePrefab;
    public float strikeRangeX;  // 对 boss 宽度的比值，用于计算
    public float bounceSpeed;
    public float slowRate;
    public float slowDuration;

    private float _strikeRange;

    void Start() {
        base.Start();

        Collider2D coll = GetComponent<Collider2D>();
        // The reach is half the collider width times strikeRangeX: extents of 1.5 with a ratio of
        // 2 gives a reach of 3.
        _strikeRange = coll.bounds.extents.x * strikeRangeX;
    }

    public override void CastSpell() {
        Invoke("Strike", CAST_TIME);
    }

    public override void Exit () {
        // Cancels a pending Strike, so an interrupted cast does no damage.
        CancelInvoke();
        base.Exit();
    }

    void Strike() {
        float fromX = transform.position.x;
        Hero victim = BattleController.instance.GetHeroAlongDirection(
            fromX,
            _creature.direction,
            _strikeRange            
        );
        if (victim != null) {
            BuffManager bm = victim.GetComponent<BuffManager>();
            bm.AddBuff(new SlowDownBuff(slowRate, slowDuration));
            Helper.BounceAway(victim.gameObject, gameObject, 0, bounceSpeed);

            ParticleHelper.instance.Show(
                explodePrefab,
                victim.transform.position
            );
        }
        // Runs even on a miss, so the cast still ends.
        OnCastDone();
    }
}
