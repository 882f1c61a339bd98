/*
 * Timed buff that only stores an origin point and a force; BuffManager.GetGravityBuff returns it
 * for others to read.
 */
using UnityEngine;

// very derived buff class
public class GravityBuff : Buff {
    Vector2 _origin;
    float _force;

    public GravityBuff(Vector2 origin, float force, float duration) : base(BuffActionType.Gravity, BuffType.Gravity, duration) {
        _origin = origin;
        _force = force;
    }

	public Vector2 origin {
		get { return _origin; }
	}

	public float force {
		get { return _force; }
	}
}
