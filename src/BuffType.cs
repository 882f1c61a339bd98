/// <summary>
/// Buff kinds with explicit values 0 to 7. The numbers differ from BuffActionType for shared names
/// (SlowDown is 4 here but 1 there, DoT 7 versus 4), so converting between the two by value gives
/// the wrong member.
/// </summary>
public enum BuffType
{
    Stun = 0,
    Frozen = 1,
    Petrified = 2,

    HolePower = 3,

    SlowDown = 4,
    Gravity = 5,
    Float = 6,

    DoT = 7,
}
