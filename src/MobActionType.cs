public enum MobActionType
{
    /// <summary>
    /// None is -1, and real actions run from 0 to 8.
    /// </summary>
    None = -1,

    //	行动类 
    Walk = 0, // 行走

    //	攻击类 
    Attack = 1, // 物理攻击

    //	方位类 
    Jump = 2, // 跳跃 
    FreeFly = 3, // 空中飞 
    UnderFly = 4, // 地面飞 

    //	状态类 
    Stealth = 5, // 潜行 

    //	召唤类
    SummonMobs = 6, // 召唤

    OnHit = 7,

    BossSpellGeneral = 8,
}
