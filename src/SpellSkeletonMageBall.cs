/*
 * Ball that explodes when it hits a Hero-tagged object, knocking that object back, or explodes
 * without a target when lifetime runs out; other collisions are ignored.
 */
using UnityEngine;

public class SpellSkeletonMageBall : MonoBehaviour {
    public GameObject explosionPrefab;
    public float lifetime;
    public float bounceSpeed;

	public SpellSkeletonMageBall() {
	}

    void Start() {
        Invoke("Vanish", lifetime);
    }

    void Update() {
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.tag == "Hero") {
            Explode(collision.gameObject);
        }
    }

    void Explode(GameObject target) {
        ParticleHelper.instance.Show(explosionPrefab, transform.position);
        // Destroy takes effect only after the current frame, so the knockback below still has this
        // object as its source.
        Destroy(gameObject);
        if (target != null) {
            Helper.BounceAway(target, gameObject, 0, bounceSpeed);
        }
    }

    void Vanish() {
        Explode(null);
    }
}
