using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small shared look-ups and effects.
/// </summary>
public static class Helper
{
    /// <summary>
    /// The Text on the GameObject of that name.
    /// </summary>
    public static Text findUIText(string name)
    {
        return GameObject.Find(name).GetComponent<Text>();
    }

    /// <summary>
    /// The animation of a mob, of the hero (on a child) or of the object itself.
    /// </summary>
    public static SkeletonAnimation GetAnimFromCreatureOrHero(GameObject obj)
    {
        Creature creature = obj.GetComponent<Creature>();
        if (creature != null) {
            return creature.anim;
        }
        Hero hero = obj.GetComponent<Hero>();
        if (hero != null) {
            return hero.GetComponentInChildren<SkeletonAnimation>();
        }
        return obj.GetComponent<SkeletonAnimation>();
    }

    /// <summary>
    /// Knocks target away from the other object along x, angle degrees above the ground, so that
    /// it gains speed whatever its mass. Objects without a Rigidbody2D are not moved.
    /// </summary>
    public static void BounceAway(GameObject target, GameObject from, float angle, float speed)
    {
        Rigidbody2D body = target.GetComponent<Rigidbody2D>();
        if (body == null) {
            return;
        }
        float side = Mathf.Sign(target.transform.position.x - from.transform.position.x);
        float rad = angle * Mathf.Deg2Rad;
        Vector2 impulse = new Vector2(side * Mathf.Cos(rad), Mathf.Sin(rad)) * (speed * body.mass);
        body.AddForce(impulse, ForceMode2D.Impulse);
    }

    /// <summary>
    /// A random x between the left and right edges of the main camera's view.
    /// </summary>
    public static float RandomPositionXOnStage()
    {
        Camera cam = Camera.main;
        float left = cam.ScreenToWorldPoint(Vector3.zero).x;
        float right = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        return Random.Range(left, right);
    }

    /// <summary>
    /// Shortens large numbers with K, M or B and one decimal cut down, not rounded:
    /// 999 stays "999", 1500 is "1.5K", 2000000 is "2M".
    /// </summary>
    public static string formatLargeNumber(ulong value)
    {
        if (value < 1000UL) {
            return value.ToString();
        }
        ulong unit = 1000UL;
        string suffix = "K";
        if (value >= 1000000000UL) {
            unit = 1000000000UL;
            suffix = "B";
        } else if (value >= 1000000UL) {
            unit = 1000000UL;
            suffix = "M";
        }
        ulong tenths = value / (unit / 10);
        ulong whole = tenths / 10;
        ulong decimalDigit = tenths % 10;
        if (decimalDigit == 0) {
            return whole + suffix;
        }
        return whole + "." + decimalDigit + suffix;
    }
}
