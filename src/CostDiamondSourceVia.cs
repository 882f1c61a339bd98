/// <summary>
/// Diamond cost sources with implicit values 0 (OpenBox) to 4 (Resurrect).
/// </summary>
public enum CostDiamondSourceVia
{
    OpenBox,
    BuyCoin,
    BuyHeart,
    BuyPiece,
    Resurrect,
}
