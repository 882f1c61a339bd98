/*
 * Runs a defensive tower. While enabled, it fires a missile at a nearby mob each time its attack
 * cooldown finishes, using damage and speed from the tower config for the user's tower level.
 * Reset restores health, animation and cooldown, reloads those stats and leaves the tower
 * disabled, so Enable must follow before it attacks. Die changes only visuals.
 */
using UnityEngine;
using System;

[RequireComponent (typeof(BuffManager))]
public class Tower : MonoBehaviour {
    public GameObject diamondBone;
    public GameObject missilePrefab;
    public SkeletonAnimation anim;
    public GameObject glowingBall;
    public delegate void OnTowerDieEvent();
    public float Range{
        get{
            return _range;
        }
    }

    // Use this for initialization
    void Awake () {
        // The range is half the collider's width in world units.
        _range = gameObject.GetComponent<Collider2D>().bounds.size.x / 2;
        _hp = GetComponent<HP>();
        _attackCD = new CdController();
        // Damage starts at zero until UpdateInfo fills in the base harm values.
        _damageData = new DamageData(new DamageData[0]);
        _damageData.baseHarm = new BaseHarmData(0, 0);
        _enalbed = false;
        Z.Set(gameObject, Z.Tower);
    }
	
    // Update is called once per frame
    void Update () {
        if (!_enalbed) {
            return;
        }
        if (_attackCD.Finished()) {
            // The first mob in the returned list is the one targeted.
            var mobs = BattleController.instance.GetMobsInRadius(0f, 8f);
            if (mobs.Count > 0) {
                var first = mobs[0] as GameObject;
                DoAttack(first.transform.position);
            }
            // The cooldown restarts whether or not a mob was found, so an empty check also waits a
            // full interval.
            _attackCD.UpdateActiveTime();
        }
    }

    public void Enable()
    {
        _enalbed = true;
    }

    public void Disable()
    {
        _enalbed = false;
    }

    public void Reset()
    {
        _hp.Reset();
        _attackCD.Active = true;
        _attackCD.UpdateActiveTime();
        anim.state.ClearTracks();
        anim.Skeleton.SetToSetupPose();
        anim.state.AddAnimation(0, "Animations", true, 0f);
        glowingBall.SetActive(true);
        Disable();
        UpdateInfo();
    }
    
    public void Die()
    {
        glowingBall.SetActive(false);
        anim.state.SetAnimation(0, "taposui", false);
    }

    private void UpdateInfo()
    {
        var level = User.Instance.TowerLevel;
        var info = Config.Get<TowerConfig>().GetLevelInfo(level);
        Debug.Log(level);
        // Writes the interval directly into the cooldown's length. Speed adds the append rate to
        // 1; for example, a rate of 0.2 gives a speed of 1.2.
        info.attackData.speed.GetAttackInterval(out _attackCD.timeLength);
        _attackCD.Speed = 1 + info.attackData.speed.attackSpeedAppendRate;
        _damageData.baseHarm.baseHarm = info.attackData.damage.baseHarm.baseHarm;
        _damageData.baseHarm.baseHarmAppendRate = info.attackData.damage.baseHarm.baseHarmAppendRate;
    }

    public void TakeHit(float damage)
    {
        _hp.TakeHit(damage);
    }

    private void DoAttack(Vector2 attackPosition)
    {
        var pos = diamondBone.transform.position;
        var go = Instantiate(missilePrefab,
                             new Vector3(pos.x, pos.y, Z.Effect),
                             Quaternion.identity) as GameObject;
        var tm = go.GetComponent<TowerMissile>();
        tm.Active = true;
        // Each missile gets a new SkillDataItem that carries the tower's current damage data.
        tm.SkillDataItem = new SkillDataItem();
        tm.SkillDataItem.damageData = _damageData;
        tm.SetDest(attackPosition);

        SoundManager.Instance.PlaySound(SoundManager.Instance.towerAttack);
    }
    private float _range;

    private HP _hp;
    private DamageData _damageData;
    private CdController _attackCD;
    private bool _enalbed;
}
