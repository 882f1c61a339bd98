/*
 * One second after the cast starts, spawns a perish field at each configured x at the boss's
 * height, each lasting fieldDuration.
 */
using UnityEngine;

public class BossActionPerishTree : BossAction {
    private const float SPELL_ANIM_TIME = 1f;

    public GameObject perishFieldPrefab;

    public float fieldDuration;

    // 写死几个生成点
    public float[] positions;

    void Start () {
        base.Start();
    }

    public override void CastSpell() {
        Invoke("GenPerishFields", SPELL_ANIM_TIME);
    }

    void GenPerishFields() {
        float generateY = transform.position.y;

        // An empty positions array spawns nothing but still ends the cast.
        for (int i = 0; i < positions.Length; i++) {
            float generateX = positions[i];
            GameObject go = Instantiate(
                perishFieldPrefab,
                new Vector3(generateX, generateY),
                Quaternion.identity
            ) as GameObject;

            SpellPerishField field = go.GetComponent<SpellPerishField>();
            field.duration = fieldDuration;
        }
        
        OnCastDone();
    }

    public override void Exit () {
        CancelInvoke();
        base.Exit();
    }
}
