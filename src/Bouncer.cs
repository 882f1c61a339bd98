/*
 * Trigger child that kicks its parent object upward, with a random sideways tilt, when an object
 * named Hero enters it.
 */
using UnityEngine;

public class Bouncer : MonoBehaviour {
    const float SPEED = 50;

	public Bouncer() {
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.gameObject.name == "Hero") {
            BounceOff();
        }
    }

    void BounceOff() {
        // Requires a parent that carries a Rigidbody2D.
        GameObject creature = transform.parent.gameObject;

        Rigidbody2D body = creature.GetComponent<Rigidbody2D>();
        // 横向上是随机，纵向上永远向上
        Vector2 force = new Vector2(Random.Range(-1.0f, 1.0f), 1.0f) * SPEED * body.mass;
        // Because the impulse is scaled by mass, the velocity change is (x·50, 50); e.g. x = -0.4
        // adds (-20, 50).
        body.AddForce(force, ForceMode2D.Impulse);
    }
}
