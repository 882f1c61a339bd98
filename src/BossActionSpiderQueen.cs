/*
 * Spits ballAmount slowing balls one second into the cast, then ends the cast half a second later.
 */
using UnityEngine;

public class BossActionSpiderQueen : BossAction {
    private const float SPELL_ANIM_TIME = 1f;
    private const float POST_ANIM_TIME = .5f;

    public GameObject ballPrefab;
    public Transform spitPosition;

    public int ballAmount;
    public float spitAngle;
    public float spitSpeed;
    public float slowDuration;
    public float slowRate;
    
    void Start () {
        base.Start();
    }

    public override void CastSpell() {
        Invoke("SpitBalls", SPELL_ANIM_TIME);
    }

    void SpitBalls() {
        Vector3 generatePos = spitPosition.position;
        // spitAngle is in radians, and x is mirrored by the facing direction.
        Vector2 direction = new Vector2(_creature.direction.x * Mathf.Cos(spitAngle),
                                    Mathf.Sin(spitAngle));
        for (int i = 0; i < ballAmount; i++) {
            GameObject go = Instantiate(ballPrefab, generatePos, Quaternion.identity) as GameObject;
            SpellSpiderBall ball = go.GetComponent<SpellSpiderBall>();
            ball.slowDuration = slowDuration;
            ball.slowRate = slowRate;
            Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
            // The (i - .5) factor spreads the balls: three balls get -0.5, 0.5 and 1.5 times the
            // speed, so the first flies backward. Multiplying by mass makes the impulse the same
            // velocity change whatever the mass.
            rb.AddForce(direction * spitSpeed * (i - .5f) * rb.mass, ForceMode2D.Impulse);
        }
        Invoke("OnCastDone", POST_ANIM_TIME);
    }

    public override void Exit () {
        CancelInvoke();
        base.Exit();
    }
}
