/*
 * Timed slow buff; BuffManager.GetSpeedFactor returns its speedFactor, or 1 when no SlowDown buff
 * is active.
 */
using UnityEngine;

// very derived buff class
public class SlowDownBuff : Buff {
    float _speedFactor;

    public SlowDownBuff(float speedFactor, float duration) : base(BuffActionType.SlowDown, BuffType.SlowDown, duration) {
        _speedFactor = speedFactor;
    }

	public float speedFactor {
		get { return _speedFactor; }
	}
}
