/*
 * Field that destroys itself after duration and makes a Hero-tagged object entering it float 3
 * units. The FloatBuff is bound to this collider, so it ends once the hero stops touching the
 * field.
 */
using UnityEngine;

public class SpellPerishField : MonoBehaviour {
    public float duration;

    private Collider2D _collider;

	public SpellPerishField() {
	}

    void Start() {
        gameObject.AddComponent<SelfDestruct>();
        GetComponent<SelfDestruct>().time = duration;
        _collider = GetComponent<Collider2D>();
    }

    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.gameObject.tag == "Hero") {
            BuffManager bm = collider.gameObject.GetComponent<BuffManager>();
            bm.AddBuff(new FloatBuff(3.0f, _collider));
        }
    }
}
