using UnityEngine;

/// <summary>
/// Base timed effect. It ends by time, or for environment buffs, when the owner stops touching the
/// environment collider.
/// </summary>
public class Buff {
    protected Collider2D _envCollider; // init when touching environment
    protected Collider2D _myCollider; // init when an environment buff starts

    private float _endTime; // unused when _envCollider != null
    private BuffActionType _actionType; // action and type cannot convert to each other, so are both needed
    private BuffType _type; // action and type cannot convert to each other, so are both needed

    public Buff(BuffActionType actionType, BuffType type, float duration, Collider2D envCollider = null) {
        _actionType = actionType;
        _type = type;
        _envCollider = envCollider;
        if (envCollider == null) {
            _endTime = Time.time + duration;
        } else {
            _endTime = 0.0f;
        }
    }

    #region properties
    public float endTime {
        get { return _endTime; }
    }

    public bool isEnded {
        get {
            if (_envCollider == null) {
                return Time.time >= _endTime;
            } else {
                // An environment buff whose owner has no collider never ends by itself.
                if (_myCollider == null) {
                    return false;
                } else {
                    return _envCollider == null || !_myCollider.IsTouching(_envCollider);
                }
            }
        }
    }

    public BuffActionType ActionType {
        get { return _actionType; }
    }

    public BuffType type {
        get { return _type; }
    }

    public float duration {
        get {
            // Can be negative once expired; for environment buffs it is -Time.time.
            return _endTime - Time.time;
        }
    }
    #endregion

    /// <summary>
    /// Only extends the buff. With 2s left, RefreshTime(1) does nothing, while RefreshTime(5) sets
    /// 5s left.
    /// </summary>
    public void RefreshTime(float duration) {
        float leftDuration = _endTime - Time.time;
        if (leftDuration < duration) {
            _endTime = Time.time + duration;
        }
    }
    #region virtual methods
    /// <summary>
    /// Subclasses must call base so environment buffs pick up the owner's collider.
    /// </summary>
    public virtual void OnBuffStart(GameObject owner) {
        if (_envCollider != null && owner != null) {
            _myCollider = owner.GetComponent<Collider2D>();
        }
    }

    public virtual void OnBuffUpdate(GameObject owner) {
    }

    public virtual void OnBuffEnd(GameObject owner) {
    }
    #endregion
}
