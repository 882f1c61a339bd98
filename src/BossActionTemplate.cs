/*
 * Boss action skeleton: CastSpell waits SPELL_ANIM_TIME, then DoXX reports completion, and Exit
 * cancels that pending call before the base exit.
 */
using UnityEngine;

public class BossActionTemplate : BossAction {
    const float SPELL_ANIM_TIME = 1.5f;

	public BossActionTemplate() {
	}

    void Start() {
        base.Start();
    }

    public override void CastSpell() {
        Invoke("DoXX", SPELL_ANIM_TIME);
    }

    void DoXX() {
        OnCastDone();
    }

    public override void Exit() {
        CancelInvoke();
        base.Exit();
    }
}
