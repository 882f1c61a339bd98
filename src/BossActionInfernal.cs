/*
 * A falling-ball spell. One second in, a ball spawns at the top edge of the view and is aimed at a
 * random stage x at the boss's height. It carries the knockback, stun and impact radius set here.
 */
using UnityEngine;

public class BossActionInfernal : BossAction {
    private const float SPELL_ANIM_TIME = 1f;
    private const float START_OFFSET_X = 2f;

    public GameObject ballPrefab;

    public float bounceSpeed;
    public float stunTime;
    
    public float strikeRadiusX;   // 对 boss 宽度的比值，用于计算
    private float _strikeRadius;

    void Start () {
        base.Start();

        Collider2D coll = GetComponent<Collider2D>();
        // The impact radius is half the collider width times strikeRadiusX.
        _strikeRadius = coll.bounds.extents.x * strikeRadiusX;
    }

    public override void CastSpell() {
        Invoke("DoCreateBall", SPELL_ANIM_TIME);
    }

    void DoCreateBall() {
        float posX = Helper.RandomPositionXOnStage();
        float posY = transform.position.y;

        // 对应相机左上角的位置
        Vector3 generatePos = Camera.main.ScreenToWorldPoint(
        	new Vector3(0, Screen.height)
       	);
        // The ball starts 2 units to the right of its target x.
        generatePos.x = posX + START_OFFSET_X;
        generatePos.z = Z.Effect;

        GameObject go = Instantiate(
        	ballPrefab,
        	generatePos,
		    Quaternion.identity
       	) as GameObject;
       	SpellInfernalBall ball = go.GetComponent<SpellInfernalBall>();
       	ball.bounceSpeed = bounceSpeed;
        ball.strikeRadius = _strikeRadius;
        ball.stunTime = stunTime;
        ball.targetPos = new Vector2(posX, posY);
        OnCastDone();
    }

    public override void Exit () {
        // Cancels a pending ball if the action is cut off.
        CancelInvoke();
        base.Exit();
    }
}
