/// <summary>
/// Goods sources numbered 0 (Shop) to 5 (Regen), with Cheat at -1, outside that range.
/// </summary>
public enum GotGoodsSourceVia
{
    Cheat = -1,
    Shop = 0,
    Battle = 1,
    TreaureChest = 2,
    DailyAward = 3,
    Ads = 4,
    Regen = 5,

}
