/*
 * 1.5 seconds after the cast starts, spawns a ball at the top of the view at a random stage x,
 * using the configured lifetime and knockback.
 */
using UnityEngine;

public class BossActionSkeletonMage : BossAction {
    private const float CAST_TIME = 1.5f;

    public GameObject ballPrefab;
    public float ballLifeTime;
    public float ballBounceSpeed;

    void Start () {
        base.Start();
    }

    public override void CastSpell() {
        Invoke("CreateBall", CAST_TIME);
    }

    public override void Exit () {
        CancelInvoke();
        base.Exit();
    }

    void CreateBall() {
        GameObject go = Object.Instantiate(ballPrefab);
        SpellSkeletonMageBall ball = go.GetComponent<SpellSkeletonMageBall>();
        ball.lifetime = ballLifeTime;
        ball.bounceSpeed = ballBounceSpeed;

        // 对应相机左上角的位置
        Vector3 generatePos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height));
        // The ball is raised by its own collider height so that it starts above the top edge.
        generatePos.y += go.GetComponent<Collider2D>().bounds.size.y;       
        generatePos.x = Helper.RandomPositionXOnStage();
        generatePos.z = Z.Effect;
        go.transform.position = generatePos;

        OnCastDone();
    }
}
