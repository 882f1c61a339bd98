/// <summary>
/// Attacker kinds numbered 0 to 4; Max is 5, one past Boss, and Undefined is -1, outside that
/// range.
/// </summary>
public enum AttackerType
{
    Undefined = -1,
    Hero = 0,
    Tower = 1,
    Fairy = 2,
    Mob = 3,
    Boss = 4,

    Max = 5,
};
