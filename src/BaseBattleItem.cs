using UnityEngine;

/// <summary>
/// Base of the battle pickups. An item is reset whenever it is enabled (pooled items are enabled
/// again on reuse). The hero collects it by touching it once preCollectableTime has passed; an item
/// left lying longer than lifeTime collects itself. CommonFly moves it to a destination and credits
/// it on arrival.
/// </summary>
public class BaseBattleItem : MonoBehaviour {
    /// <summary>
    /// The UI holder that items fly into (BattleItemGenerator.UIBattleItemHolder).
    /// </summary>
    protected static GameObject _uiParent;

    /// <summary>
    /// Seconds an item may lie on the field before it collects itself.
    /// </summary>
    public float lifeTime = 10f;

    /// <summary>
    /// Where auto-collected items fly to: a world point above the top-left corner of the screen.
    /// </summary>
    protected Vector2 commonExitPoint = new Vector2(-12f, 10f);

    /// <summary>
    /// Target of the fly to the UI, in the UI holder's local space.
    /// </summary>
    public Vector2 FlyDestination;

    /// <summary>
    /// Seconds after enabling before the hero's touch collects the item. OnEnable sets the default.
    /// </summary>
    protected float preCollectableTime;

    /// <summary>
    /// Stops the lifetime check, so the item never collects itself.
    /// </summary>
    protected bool stopCheckSuicide;

    const float DEFAULT_PRE_COLLECTABLE_TIME = 0.2f;

    float _enableTime;
    bool _collected;
    bool _flying;
    bool _flyToUI;
    float _flySpeed;
    Vector2 _flyDest;

    protected virtual void OnEnable() {
        _enableTime = Time.time;
        preCollectableTime = DEFAULT_PRE_COLLECTABLE_TIME;
        stopCheckSuicide = false;
        _collected = false;
        _flying = false;

        Rigidbody2D body = GetComponent<Rigidbody2D>();
        if (body != null) {
            body.isKinematic = false;
            body.velocity = Vector2.zero;
        }

        if (_uiParent == null) {
            _uiParent = BattleItemGenerator.Instance.UIBattleItemHolder;
        }
    }

    protected virtual void Update() {
        if (_flying) {
            UpdateFly();
            return;
        }

        if (!stopCheckSuicide && Time.time - _enableTime > lifeTime) {
            stopCheckSuicide = true;
            AutoCollect();
        }
    }

    /// <summary>
    /// What happens when the item is picked up.
    /// </summary>
    protected virtual void OnGetCollected() {
    }

    /// <summary>
    /// Credits the item to the player and the battle.
    /// </summary>
    protected virtual void UpdateData() {
    }

    /// <summary>
    /// Collects the item without the hero, e.g. when the battle is over. An item is collected at
    /// most once.
    /// </summary>
    public virtual void AutoCollect() {
        if (_collected) { return; }
        _collected = true;
        OnGetCollected();
    }

    protected virtual void OnCollisionEnter2D(Collision2D col) {
        if (_collected || col.gameObject.tag != "Hero") { return; }
        if (Time.time - _enableTime < preCollectableTime) { return; }
        _collected = true;
        OnGetCollected();
    }

    /// <summary>
    /// Flies the item to destination at speed units per 1/60 s, then credits it and returns it to
    /// the pool. With toUI the item moves under the UI holder and destination is in its local
    /// space; otherwise destination is a world point. A second call while flying is ignored.
    /// </summary>
    protected void CommonFly(Vector2 destination, float speed, bool toUI = true) {
        if (_flying) { return; }
        _collected = true;
        _flying = true;
        _flyDest = destination;
        _flySpeed = speed;
        _flyToUI = toUI;

        DisablePhysics();
        if (toUI) {
            transform.SetParent(_uiParent.transform, true);
        }
    }

    void UpdateFly() {
        Vector3 pos = _flyToUI ? transform.localPosition : transform.position;
        float step = _flySpeed * 60f * Time.deltaTime;
        bool arrived = Vector2.Distance(pos, _flyDest) <= step;
        Vector2 next = arrived ? _flyDest : (Vector2)pos + (_flyDest - (Vector2)pos).normalized * step;
        Vector3 moved = new Vector3(next.x, next.y, pos.z);
        if (_flyToUI) {
            transform.localPosition = moved;
        } else {
            transform.position = moved;
        }

        if (arrived) {
            _flying = false;
            UpdateData();
            RemoveSelf();
        }
    }

    /// <summary>
    /// Hands the item back to the generator's pool, after delay seconds when given.
    /// </summary>
    protected void RemoveSelf(float delay = 0) {
        if (delay > 0) {
            Invoke("DoRemoveSelf", delay);
        } else {
            DoRemoveSelf();
        }
    }

    void DoRemoveSelf() {
        BattleItemGenerator.Instance.RemoveBattleItem(gameObject);
    }

    protected void DisablePhysics() {
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        body.isKinematic = true;
        body.velocity = Vector2.zero;
    }
}
