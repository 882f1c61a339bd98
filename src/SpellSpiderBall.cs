/*
 * Ball that explodes on any collision and has no lifetime of its own; only a Hero-tagged target
 * gets a SlowDownBuff with slowRate for slowDuration.
 */
using UnityEngine;

public class SpellSpiderBall : MonoBehaviour {
    public GameObject explosionPrefab;
    public float slowDuration;
    public float slowRate;

	public SpellSpiderBall() {
	}

    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.tag == "Hero") {
            Explode(collision.gameObject);
        } else {
            Explode(null);
        }
    }

    void Explode(GameObject target) {
        ParticleHelper.instance.Show(explosionPrefab, transform.position);
        Destroy(gameObject);
        if (target != null) {
            BuffManager bm = target.GetComponent<BuffManager>();
            // A hero that is already slowed keeps its existing SlowDown buff, and the manager's
            // strategy decides whether that buff's time is refreshed.
            bm.AddBuff(new SlowDownBuff(slowRate, slowDuration));
        }
    }
}
