/*
 * Stun that drags its owner to a fixed target position with physics off. When it ends, it deals
 * its end damage if the creature is still alive and turns physics back on.
 */
using UnityEngine;

public class HolePowerBuff : StunBuff {
    DamageResultData _endDamage;
    float _moveTimeLength;
    Vector3 _targetPosition;
    float _moveStartTime;

    public HolePowerBuff(float duration, float moveTimeLength, Vector3 targetPosition, DamageResultData endDamage) : base(BuffType.HolePower, duration) {
        // The move time never exceeds the buff duration; e.g. 3 s against a 2 s buff becomes 2 s.
        // Timing starts at construction, not at OnBuffStart.
        _moveTimeLength = Mathf.Min(moveTimeLength, duration);
        _targetPosition = targetPosition;
        _endDamage = endDamage;
        _moveStartTime = Time.time;
    }

    public override void OnBuffStart(GameObject owner) {
        base.OnBuffStart(owner);
        if (null != owner) {
            Rigidbody2D body = owner.GetComponent<Rigidbody2D>();
            if (body != null) {
                body.isKinematic = true;
            }
        }
    }

    public override void OnBuffUpdate(GameObject owner) {
        if (null != owner) {
            // move every frame
            float now = Time.time;
            float endTime = _moveStartTime + _moveTimeLength;
            Vector3 delta = _targetPosition - owner.transform.position;
            if (now < endTime) {
                // Each frame moves remaining distance × deltaTime / time left, a steady speed that
                // lands on the target at endTime; e.g. 2 units away with 0.5 s left and a 0.1 s
                // frame moves 0.4. After endTime it snaps to the target every frame.
                owner.transform.Translate(delta * Time.deltaTime / (endTime - now), Space.World);
            } else {
                owner.transform.Translate(delta, Space.World);
            }
        }
    }

    public override void OnBuffEnd(GameObject owner) {
        if (null != owner) {
            Creature creature = owner.GetComponent<Creature>();
            if (null != creature) {
                if (creature.hp.alive) {// 同时检测血量 
                    creature.TakeHit(_endDamage);
                }
            }
            Rigidbody2D body = owner.GetComponent<Rigidbody2D>();
            if (body != null) {
                body.isKinematic = false;
            }            
        }
    }
}
