using UnityEngine;

/// <summary>
/// A homing missile: follows its target, and on reaching it deals its SkillDataItem's damage and
/// adds its buffs to the target, then goes.
/// </summary>
public class TargetMissile : MonoBehaviour {
    public float speed;

    private bool _active;
    private GameObject _target;
    private bool _flyOnWhenTargetLost;
    private Vector2 _lastTargetPos;
    private SkillDataItem _item;

    public bool Active {
        set { _active = value; }
    }

    public SkillDataItem SkillDataItem {
        set { _item = value; }
    }

    /// <summary>
    /// With flyOnWhenTargetLost, a missile whose target is gone flies on to where the target was
    /// last seen and vanishes there; otherwise it vanishes at once.
    /// </summary>
    public void setTarget(GameObject target, bool flyOnWhenTargetLost) {
        _target = target;
        _flyOnWhenTargetLost = flyOnWhenTargetLost;
    }

    void Update() {
        if (!_active) {
            return;
        }
        bool targetLost = _target == null;
        if (targetLost && !_flyOnWhenTargetLost) {
            Vanish();
            return;
        }
        if (!targetLost) {
            _lastTargetPos = _target.transform.position;
        }
        Vector2 pos = transform.position;
        float step = speed * Time.deltaTime;
        if (Vector2.Distance(pos, _lastTargetPos) <= step) {
            transform.position = new Vector3(_lastTargetPos.x, _lastTargetPos.y, transform.position.z);
            if (targetLost) {
                Vanish();
            } else {
                Hit();
            }
        } else {
            pos = pos + (_lastTargetPos - pos).normalized * step;
            transform.position = new Vector3(pos.x, pos.y, transform.position.z);
        }
    }

    void Hit() {
        _target.GetComponent<Creature>().TakeHit(DamageSystem.GetDamageResult(_item.damageData));
        for (int i = 0; i < _item.buffs.Count; i++) {
            _target.GetComponent<BuffManager>().AddBuff(_item.buffs[i]);
        }
        Vanish();
    }

    void Vanish() {
        _active = false;
        Destroy(gameObject);
    }
}
