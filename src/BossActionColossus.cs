/*
 * A ground-pound spell with punches at 0.6, 1.13 and 1.9 seconds; the cast ends at 3.0. Each punch
 * knocks back and damages every mob and the hero within a radius scaled from the boss width. Each
 * punch also shakes the camera and plays an effect at an offset that steps toward the boss.
 */
using UnityEngine;
using System.Collections;

public class BossActionColossus : BossAction {
    /// <summary>
    /// Has one more entry than the punch count; the last entry is when the cast ends.
    /// </summary>
    private static readonly float[] PUNCH_INTERVALS = {.6f, 1.13f, 1.9f, 3.0f};
    /// <summary>
    /// Effect x offset for each punch in the boss's local space, mirrored by the facing direction.
    /// </summary>
    private static readonly float[] PUNCH_X = {1.8f, 0.5f, 0};
    private const int TOTAL_PUCNHES = 3;

    public float punchRangeX;   // 对 boss 宽度的比值，用于计算
    public float bounceSpeed;
    public Section mobDamage;
    public GameObject punchEffect;

    private float _punchRange;
    private int _punchNo;

    void Start () {
        base.Start();

        Collider2D coll = GetComponent<Collider2D>();
        _punchRange = coll.bounds.extents.x * punchRangeX;
    }

    public override void CastSpell() {
        _punchNo = 0;
        for (int i = 0; i < TOTAL_PUCNHES; i++) {
            Invoke("DoPunch", PUNCH_INTERVALS[i]);
        }
        ScheduleCastDone(PUNCH_INTERVALS[TOTAL_PUCNHES]);
    }

    void DoPunch() {
        ArrayList mobsInRangeList = BattleController.instance.GetMobsInRadius(
        	transform.position.x,
        	_punchRange
       	);
        Hero heroInRange = BattleController.instance.GetHeroInRadius(transform.position.x, _punchRange);
        if (heroInRange != null) {
            mobsInRangeList.Add(heroInRange.gameObject);
        }
        for (int i = 0; i < mobsInRangeList.Count; i++) {
            GameObject mobObj = (GameObject)mobsInRangeList[i];
            // The mob search also finds the boss itself, which is skipped here.
            if (mobObj == gameObject) { continue; }

            // The launch angle is a random integer from 15 to 59.
            Helper.BounceAway(mobObj, gameObject, UnityEngine.Random.Range(15, 60), bounceSpeed);
            Creature creature = mobObj.GetComponent<Creature>();
            // Objects without a Creature are only knocked back.
            if (creature != null) {
                creature.TakeHit(new DamageResultData(mobDamage.randomValue, false));
            }
        }
        Camera.main.GetComponent<Shaker>().Shake(.3f, new Vector2(.15f, .05f));

    	Vector3 genPos = transform.TransformPoint(
        	_creature.direction.x * PUNCH_X[_punchNo],
        	0,
        	0
        );
        ParticleHelper.instance.Show(punchEffect, genPos);

        // Counts punches so the next one uses the next offset; CastSpell resets the count.
        _punchNo++;
    }

    public override void Exit () {
        base.Exit();
        CancelInvoke();
    }
}
