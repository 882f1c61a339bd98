/// <summary>
/// Cost sources numbered from 1: TeamLevelUP is 1, WeaponLevelUP 2, SkillLevelUP 3 and OpenBox 4.
/// </summary>
public enum OtherCostSourceVia
{
    //UITab
    TeamLevelUP = 1,
    WeaponLevelUP,
    SkillLevelUP,

    //UITop
    OpenBox,
}
