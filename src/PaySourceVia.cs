/// <summary>
/// Serializable payment sources with implicit values 0 (OpenBox) to 7 (UITop).
/// </summary>
[System.Serializable]
public enum PaySourceVia
{
    OpenBox,
    BuyCoin,
    BuyHeart,
    BuyPiece,
    DailyDiamond,
    Resurrect,
    UITab,
    UITop,
}
