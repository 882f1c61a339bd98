/// <summary>
/// Guide kinds starting at 1, so WeaponLevelUp is 2 and 0 is not a member.
/// </summary>
public enum GuideType
{
    Operation = 1,
    WeaponLevelUp,
}
