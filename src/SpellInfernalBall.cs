/*
 * Projectile that moves to targetPos over FLY_TIME and explodes there. A hero within strikeRadius
 * of targetPos on the X axis is knocked back and stunned, then the ball is destroyed.
 */
using UnityEngine;
using QuabeRex.Actions;

public class SpellInfernalBall : MonoBehaviour {
    const float FLY_TIME = 1.5f;

    public GameObject explosionPrefab;
    public float bounceSpeed;
    public float stunTime;
    public float strikeRadius;
    public Vector2 targetPos;

	public SpellInfernalBall() {
	}

    void Start() {
        // targetPos must be set before Start runs. The move and the explosion share FLY_TIME, so
        // the ball explodes on arrival.
        this.RunAction(new MTMoveTo(FLY_TIME, targetPos));
        Invoke("Explode", FLY_TIME);
    }

    void Explode() {
        Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        Hero hero = BattleController.instance.GetHeroInRadius(targetPos.x, strikeRadius);
        if (hero != null) {
            Helper.BounceAway(hero.gameObject, gameObject, 0, bounceSpeed);
            BuffManager bm = hero.GetComponent<BuffManager>();
            bm.AddBuff(new StunBuff(BuffType.Stun, stunTime));
        }
        Destroy(gameObject);
    }
}
