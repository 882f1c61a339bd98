/*
 * Ball that freezes a Hero-tagged object it hits for freezeTime, with no damage, or vanishes
 * without a target once lifetime runs out; other collisions are ignored.
 */
using UnityEngine;

public class SpellWretchedMageBall : MonoBehaviour {
    public GameObject explosionPrefab;
    public float lifetime;
    public float freezeTime;

	public SpellWretchedMageBall() {
	}

    void Start () {
        // lifetime is read here, so the spawner must set it before Start, as
        // BossActionWretchedMage does right after Instantiate.
        Invoke("Vanish", lifetime);
    }

    void Update () {
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.tag == "Hero") {
            Explode(collision.gameObject);
        }
    }

    void Explode(GameObject target) {
        ParticleHelper.instance.Show(explosionPrefab, transform.position);
        Destroy(gameObject);
        if (target != null) {
            BuffManager bm = target.GetComponent<BuffManager>();
            bm.AddBuff(new FrozenBuff(freezeTime, null, null));
        }
    }

    void Vanish() {
        Explode(null);
    }
}
