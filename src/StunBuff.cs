/*
 * Stun-action buff whose BuffType the caller picks, so Frozen and HolePower also count for
 * IsStuned. On start it calls RemoveAllMobActions(FreeFly) on a Creature owner.
 */
using UnityEngine;

// very derived buff class
public class StunBuff : Buff {
    public StunBuff(BuffType type, float duration) : base(BuffActionType.Stun, type, duration) {
    }
    
    public override void OnBuffStart(GameObject owner) {
        if (null != owner) {
            Creature creature = owner.GetComponent<Creature>();
            if (null != creature) {
                creature.RemoveAllMobActions(MobActionType.FreeFly);
            }
        }
    }
}
