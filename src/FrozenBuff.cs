/*
 * Stun-type freeze that can deal a hit when it starts and another when it ends, each only while
 * the creature is alive. It covers the owner's animation with a scaled ice effect that is
 * destroyed at the end. The YetiKing strike and the wretched mage ball pass null for both damages,
 * so only the stun, ice and sounds apply.
 */
using UnityEngine;

public class FrozenBuff : StunBuff {
    DamageResultData _startDamage;
    DamageResultData _endDamage;

    GameObject _ice;

    public FrozenBuff(float duration, DamageResultData startDamage, DamageResultData endDamage) : base(BuffType.Frozen, duration) {
        _startDamage = startDamage;
        _endDamage = endDamage;
    }

    public override void OnBuffStart(GameObject owner) {
        base.OnBuffStart(owner);
        if (null != owner) {
            Creature creature = owner.GetComponent<Creature>();
            if (null != creature) {
                if (_startDamage != null && creature.hp.alive) {// 同时检测血量
                    creature.TakeHit(_startDamage);
                    creature.RemoveAllMobActions(MobActionType.None);
                }
            } 
            // frozen effect for all kinds of SkeletonAnimation
            SkeletonAnimation anim = Helper.GetAnimFromCreatureOrHero(owner); 
            if (anim != null) {
                _ice = Object.Instantiate(ParticleHelper.instance.effectIce);
                _ice.transform.SetParent(anim.transform, false);
                Z.Set(_ice, Z.Effect);
                Vector3 size = anim.GetComponent<Renderer>().bounds.size;
                Vector3 iceSize = _ice.GetComponentsInChildren<Renderer>()[0].bounds.size;
                // The scale covers the animation with a 10% margin and is floored at 0.8. A 2×3
                // animation over 1×1 ice gives 3.3, while 0.5×0.5 gives 0.55, which is raised to
                // 0.8.
                float scale = Mathf.Max(size.x / iceSize.x, size.y / iceSize.y) * 1.1f;
                scale = Mathf.Max(scale, 0.8f);
                _ice.transform.localScale = Vector3.one * scale;

                SoundManager.Instance.PlaySound(SoundManager.Instance.freeze);
            }
        }
    }

    public override void OnBuffEnd(GameObject owner) {
        // The ice is removed before the owner check, so the effect goes away even when no owner is
        // passed.
        if (_ice != null) {
            Object.Destroy(_ice);
        }
        if (null != owner) {
            Creature creature = owner.GetComponent<Creature>();
            if (null != creature) {
                if (_endDamage != null && creature.hp.alive) {// 同时检测血量 
                    creature.TakeHit(_endDamage);
                    ParticleHelper.instance.Show(ParticleHelper.instance.effectIceBomb, owner.transform.position);
                }
            }

            // Plays whenever an owner is given, even if no ice was shown, unlike the freeze sound.
            SoundManager.Instance.PlaySound(SoundManager.Instance.unfreeze);
        }
    }
}
