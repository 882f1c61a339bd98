/*
 * Base for boss spell actions. CheckEnter waits until a random time drawn from spellInterval, asks
 * the creature to run this action and then draws the next time. Enter starts the attack animation
 * and calls CastSpell, and CheckExit ends the action once OnCastDone has cleared the casting flag.
 * Subclasses override CastSpell and must reach OnCastDone, either directly or through an Invoke.
 */
using UnityEngine;

[RequireComponent(typeof(Creature))]
public class BossAction : MobAction {
    public Section spellInterval;

    private float _nextSpellTime;
    private bool _casting;

    protected override void Awake() {
        _type = MobActionType.BossSpellGeneral;
    }

    protected override void Start () {
        base.Start();
        _casting = false;
        DetermineNextSpell();
    }
    protected override void CheckEnter() {
        // A max of 0 or less turns spells off for good.
        if (spellInterval.max <= 0) {
            Disable();  // no more spells
            return;
        }
        if (Time.time >= _nextSpellTime) {
            _creature.ApplyForExecutingMobAction(this);
            DetermineNextSpell();
        }
    }
    protected override void CheckExit() {
        if (!_casting) {
            StopAndClear();
        }
    }

    public override void Enter () {
        _casting = true;
        _creature.AnimAttack();
        CastSpell();
    }
    public override void Exit () {
        _creature.AnimStopAttack();
    }

    /// Casting management
    protected void OnCastDone() {
        _casting = false;
    }
    /// <summary>
    /// Invoke works by name, so OnCastDone must keep this name.
    /// </summary>
    protected void ScheduleCastDone(float time) {
        Invoke("OnCastDone", time);
    }

    /// Spell management
    protected void DetermineNextSpell() {
        _nextSpellTime = spellInterval.randomValue + Time.time;
    }

    // implement this in subclasses
    public virtual void CastSpell() {
        Invoke("OnCastDone", 0.1f);
    }
}
