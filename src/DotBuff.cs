/*
 * Timed damage-over-time buff; BuffManager.GetDoTDps reads its dps, or returns 0 when it is
 * absent.
 */
using UnityEngine;

// very derived buff class
public class DotBuff : Buff {
    float _dps;

    public DotBuff(float dps, float duration) : base(BuffActionType.DoT, BuffType.DoT, duration) {
        _dps = dps;
    }

	public float dps {
		get { return _dps; }
	}
}
