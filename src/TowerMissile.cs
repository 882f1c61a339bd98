using UnityEngine;
using System.Collections;

/// <summary>
/// The tower's shot: flies to its destination point, hits the mobs there with its SkillDataItem's
/// damage, shows the tower boom and goes.
/// </summary>
public class TowerMissile : MonoBehaviour {
    public float speed;
    /// <summary>
    /// Mobs whose x is within this distance of the destination are hit.
    /// </summary>
    public float hitRadius = 0.5f;

    private bool _active;
    private Vector2 _dest;

    public bool Active {
        set { _active = value; }
    }

    public SkillDataItem SkillDataItem { get; set; }

    public void SetDest(Vector2 dest) {
        _dest = dest;
    }

    void Update() {
        if (!_active) {
            return;
        }
        Vector2 pos = transform.position;
        float step = speed * Time.deltaTime;
        if (Vector2.Distance(pos, _dest) <= step) {
            transform.position = new Vector3(_dest.x, _dest.y, transform.position.z);
            Hit();
        } else {
            pos = pos + (_dest - pos).normalized * step;
            transform.position = new Vector3(pos.x, pos.y, transform.position.z);
        }
    }

    void Hit() {
        _active = false;
        ArrayList mobs = BattleController.instance.GetMobsInRadius(_dest.x, hitRadius);
        for (int i = 0; i < mobs.Count; i++) {
            Creature creature = ((GameObject)mobs[i]).GetComponent<Creature>();
            creature.TakeHit(DamageSystem.GetDamageResult(SkillDataItem.damageData));
        }
        ParticleHelper.instance.Show(ParticleHelper.instance.effectTowerAttackBoom, transform.position);
        Destroy(gameObject);
    }
}
