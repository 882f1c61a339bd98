/// <summary>
/// Explicit values 0 to 7 fix each item's number, so reordering members keeps them unchanged.
/// </summary>
public enum BattleItemType
{
    /// <summary>
    /// 金币
    /// </summary>
    Coin = 0,

    /// <summary>
    /// 金币宝箱
    /// </summary>
    CoinChest = 1,

    /// <summary>
    /// 钻石
    /// </summary>
    Diamond = 2,

    /// <summary>
    /// 宝箱
    /// </summary>
    TreasureChest = 3,

    /// <summary>
    /// 武器碎片
    /// </summary>
    WeaponPiece = 4,

    /// <summary>
    /// 复活石
    /// </summary>
    ResurrectionStone = 5,

    /// <summary>
    /// 神器
    /// </summary>
    Relic = 6,

    /// <summary>
    /// 技能
    /// </summary>
    Skill = 7,
}
