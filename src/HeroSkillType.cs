public enum HeroSkillType
{
    //角色技能
    Undefined = -1, //无
    Enrage = 0, //狂暴
    Explosion = 1,  //爆破
    Freeze = 2, //冰封
    HolyShield = 3, //神盾
    BlackHole = 4,  //黑洞

    /// <summary>
    /// Max equals the count of real skills, 0 to 4.
    /// </summary>
    Max = 5,
}
