/*
 * Boss jump-and-slam attack: CastSpell waits 0.6 s, then Jump moves the boss up and to a random
 * stage X while its body is kinematic. After hoverTime, Drop turns physics back on and slams it
 * down, and 0.3 s after that DoStrike knocks back and freezes nearby mobs and the hero. Exit
 * cancels whatever is still scheduled and turns kinematic off, so an interrupted jump does not
 * leave the body kinematic.
 */
using UnityEngine;
using System.Collections;
using QuabeRex.Actions;

public class BossActionYetiKing : BossAction {
    const float PRE_JUMP_TIME = 0.6f;
    const float STRIKE_DOWN_TIME = 0.3f;

    public float punchRangeX;
    public float bounceSpeed;
    public float freezeTime;
    public float jumpHeightX;
    public float hoverTime;

    private SkeletonAnimation _anim;
    private float _punchRange;
    private float _jumpHeight;

	public BossActionYetiKing() {
	}

    void Start() {
        base.Start();
        _anim = _creature.anim;
        // Both ranges scale the collider's half-size; e.g. extents.x 1.5 with punchRangeX 2 gives
        // a 3-unit punch radius.
        _punchRange = GetComponent<Collider2D>().bounds.extents.x * punchRangeX;
        _jumpHeight = GetComponent<Collider2D>().bounds.extents.y * jumpHeightX;
    }

    public override void CastSpell() {
        Invoke("Jump", PRE_JUMP_TIME);
    }

    void Jump() {
        float posX = Helper.RandomPositionXOnStage();
        float posY = transform.position.y + _jumpHeight;
        float posZ = transform.position.z;
        this.RunAction(new MTMoveTo(0.2f, new Vector3(posX, posY, posZ)));

        // The body is kinematic so gravity does not pull the boss down during the 0.2 s move and
        // the hover that follows.
        _rigidBody.isKinematic = true;
        _anim.state.SetAnimation(3, "CastRepeat", true);
        _anim.state.AddAnimation(3, "CastEnd", false, hoverTime);
        Invoke("Drop", hoverTime);
        Invoke("DoStrike", hoverTime + STRIKE_DOWN_TIME);
    }

    void Drop() {
        _rigidBody.isKinematic = false;
        // An impulse of mass × 200 changes velocity by 200 units/s downward, whatever the mass.
        _rigidBody.AddForce(Vector2.down * _rigidBody.mass * 200, ForceMode2D.Impulse);
    }

    void DoStrike() {
        ArrayList targetList = BattleController.instance.GetMobsInRadius(transform.position.x, _punchRange);
        Hero hero = BattleController.instance.GetHeroInRadius(transform.position.x, _punchRange);
        if (hero != null) {
            targetList.Add(hero.gameObject);
        }
        for(int i = 0; i < targetList.Count; i++) {
            GameObject target = (GameObject)targetList[i];
            // Skip the boss itself if the mob lookup returned it, so it never knocks itself back
            // or freezes itself.
            if (target == gameObject) {
                continue;
            }
            // Random.Range with int arguments returns 15 to 59.
            Helper.BounceAway(target, gameObject, Random.Range(15, 60), bounceSpeed);
            BuffManager bm = target.GetComponent<BuffManager>();
            bm.AddBuff(new FrozenBuff(freezeTime, null, null));
        }
        Camera.main.GetComponent<Shaker>().Shake(STRIKE_DOWN_TIME, new Vector2(0.2f, 0.07f));
        OnCastDone();
    }

    public override void Exit() {
        CancelInvoke();
        _rigidBody.isKinematic = false;
        base.Exit();
    }
}
