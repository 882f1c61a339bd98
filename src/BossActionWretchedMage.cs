/*
 * Boss action that waits 1.5 seconds after CastSpell, then drops ballAmount balls from above the
 * screen at random stage X positions and reports the cast done. Exit cancels a pending drop.
 */
using UnityEngine;

public class BossActionWretchedMage : BossAction {
    const float CAST_TIME = 1.5f;

    public GameObject ballPrefab;
    public int ballAmount;
    public float ballLifeTime;
    public float ballFreezeTime;

	public BossActionWretchedMage() {
	}

    void Start() {
        base.Start();
    }

    public override void CastSpell() {
        Invoke("CreateBall", CAST_TIME);
    }

    public override void Exit() {
        CancelInvoke();
        base.Exit();
    }

    void CreateBall() {
        for (int i = 0; i < ballAmount; i++) {
            GameObject ball = Instantiate(ballPrefab);
            SpellWretchedMageBall script = ball.GetComponent<SpellWretchedMageBall>();
            // These are set right after Instantiate, and Start only runs before the ball's first
            // frame, so the ball's Start already sees lifetime when it schedules Vanish.
            script.lifetime = ballLifeTime;
            script.freezeTime = ballFreezeTime;
            // This is the top edge of the screen in world space, raised by the ball's collider
            // height so the ball spawns fully above the view.
            Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height));
            pos.y += ball.GetComponent<Collider2D>().bounds.size.y;
            pos.x = Helper.RandomPositionXOnStage();
            pos.z = Z.Effect;
            ball.transform.position = pos;
        }

        OnCastDone();
    }
}
