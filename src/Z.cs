/*
 * Fixed z-depth values for each kind of object, from Effect at -5 up to BG2 at 40, with Hero and
 * Fairy sharing -1; Set applies one of them to an object.
 */
using UnityEngine;

public class Z {
	public Z() {
    }

    /// <summary>
    /// Changes only z and returns the new position; e.g. (1, 2, 7) with Effect becomes (1, 2, -5).
    /// </summary>
    public static Vector3 Set(GameObject obj, float value) {
        Vector3 pos = obj.transform.position;
        pos.z = value;
        obj.transform.position = pos;
        return pos;
    }
    public static readonly float Boss = 0;

    public static readonly float Effect = -5;
    public static readonly float BattleItem = -2;

    public static readonly float Hero = -1;
    public static readonly float Fairy = -1;

    public static readonly float EliteMob = 1;
    public static readonly float Mob = 2;
    public static readonly float Tower = 5;
    public static readonly float Ground = 20;
    public static readonly float FinalBoss = 25;
    public static readonly float BG1 = 30;
    public static readonly float BG2 = 40;
}
