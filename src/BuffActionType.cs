/// <summary>
/// Buff action kinds with explicit values 0 (Stun) to 4 (DoT).
/// </summary>
public enum BuffActionType
{
    Stun = 0,
    SlowDown = 1,
    Gravity = 2,
    Float = 3,
    DoT = 4,
}
