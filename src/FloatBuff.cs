/*
 * Environment buff that lifts its owner while the owner's collider touches the field collider
 * passed in. On start it makes the body kinematic and the collider a trigger, and raises the
 * animation by floatHeight over 0.5 s. On end it restores both and moves the animation back.
 */
using UnityEngine;
using QuabeRex.Actions;

// very derived buff class
public class FloatBuff : Buff {
    float _floatHeight;
    float _originalY;
    SkeletonAnimation _anim;

    public FloatBuff(float floatHeight, Collider2D envCollider) : base(BuffActionType.Float, BuffType.Float, 0, envCollider) {
        _floatHeight = floatHeight;
    }

    public override void OnBuffStart(GameObject owner) {
        Debug.Log("Float start!!!!!");
        // The base start fills _myCollider, which the trigger switch below needs.
        base.OnBuffStart(owner);
        Rigidbody2D body = owner.GetComponent<Rigidbody2D>();
        if (body != null) {
            body.isKinematic = true;
        }
        if (_myCollider != null) {
            _myCollider.isTrigger = true;
        }
        _anim = Helper.GetAnimFromCreatureOrHero(owner);
        if (_anim == null) {
            return;
        }
        _originalY = _anim.transform.localPosition.y;
        _anim.RunAction(new MTMoveBy(0.5f, new Vector3(0, _floatHeight))); 
    }

    public override void OnBuffEnd(GameObject owner) {
        Debug.Log("Float end!!!!!");
        base.OnBuffEnd(owner);
        Rigidbody2D body = owner.GetComponent<Rigidbody2D>();
        if (body != null) {
            body.isKinematic = false;
        }
        if (_myCollider != null) {
            _myCollider.isTrigger = false;
        }
        _anim = Helper.GetAnimFromCreatureOrHero(owner);
        if (_anim == null) {
            return;
        }
        // Moves back by the actual offset rather than by floatHeight, so a rise cut short still
        // returns exactly; e.g. original 0 and current 1.8 moves by -1.8.
        float deltaY = _originalY - _anim.transform.localPosition.y;
        _anim.RunAction(new MTMoveBy(0.1f, new Vector3(0, deltaY))); 
    }
}
