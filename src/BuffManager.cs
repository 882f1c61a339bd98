/*
 * Keeps the active buffs of one object. Each frame it runs every buff's update, collects the buffs
 * that report ended, then ends and removes them in a second pass, so the list is not changed while
 * it is being walked. New buffs are deduplicated by BuffType under the chosen strategy. Lookups by
 * BuffType or BuffActionType feed the stun, speed, gravity and damage-over-time queries.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffManager : MonoBehaviour {
    public BuffStrategy strategy;

    private List<Buff> _buffs;

    System.Action<Buff> _onBuffStart; 
    System.Action<Buff> _onBuffEnd; 

	public BuffManager() {
	}

    void Start() {
        // The list exists only once Start has run, so buffs can be added from then on.
        _buffs = new List<Buff>();
    }

    void Update() {
        List<Buff> endedBuffs = new List<Buff>();
        for (int i = 0; i < _buffs.Count; i++) {
            Buff one = _buffs[i];
            one.OnBuffUpdate(this.gameObject);
            if (one.isEnded) {
                endedBuffs.Add(one);
            }
        }
        for (int i = 0; i < endedBuffs.Count; i++) {
            Buff one = endedBuffs[i];
            one.OnBuffEnd(this.gameObject);
            _buffs.Remove(one);
        }
    }

    public void AddBuff(Buff buff) {
        Buff existence = GetBuff(buff.type);
        // When a buff of the same BuffType is already present, Ignore drops the new one.
        // RefreshDuration only ever extends the old one: 2 s left with 5 s new gives 5 s, while 6
        // s left stays 6 s. Any other strategy also drops the new buff.
        if (existence != null) {
            if (strategy == BuffStrategy.Ignore) {
                return;
            } else if (strategy == BuffStrategy.RefreshDuration) {
                existence.RefreshTime(buff.duration);
            }
        } else {
            _buffs.Add(buff);
            buff.OnBuffStart(this.gameObject);
        }
    }

    /// <summary>
    /// Returns the first match in insertion order; Stun, Frozen and HolePower buffs all share the
    /// Stun action type.
    /// </summary>
    public Buff GetBuff(BuffActionType type) {
        for (int i = 0; i < _buffs.Count; i++) {
            if (_buffs[i].ActionType == type) {
                return _buffs[i];
            }
        }
        return null;
    }

    public Buff GetBuff(BuffType type) {
        for (int i = 0; i < _buffs.Count; i++) {
            if (_buffs[i].type == type) {
                return _buffs[i];
            }
        }
        return null;
    }

    public bool HasBuffType(BuffType type) {
        return null != GetBuff(type);
    }

    public bool HasBuffActionType(BuffActionType type) {
        return null != GetBuff(type);
    }

    public bool IsStuned() {
        return HasBuffActionType(BuffActionType.Stun) || HasBuffActionType(BuffActionType.Float);
    }

    /// <summary>
    /// A factor of 1 means full speed when no SlowDown buff is active.
    /// </summary>
    public float GetSpeedFactor() {
        float speedFactor = 1.0f;
        Buff slowDownBuff = GetBuff(BuffType.SlowDown);
        if (slowDownBuff != null) {
            speedFactor = (slowDownBuff as SlowDownBuff).speedFactor;
        }
        return speedFactor;
    }

    public GravityBuff GetGravityBuff() {
        return GetBuff(BuffType.Gravity) as GravityBuff;
    }

    public float GetDoTDps() {
        DotBuff dotBuff = GetBuff(BuffType.DoT) as DotBuff;
        if (dotBuff != null) {
            return dotBuff.dps;
        }
        return 0.0f;
    }
}
