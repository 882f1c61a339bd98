/// <summary>
/// Video ad sources with implicit values 0 (OpenBox) to 5 (Resurrect).
/// </summary>
public enum VideoAdSourceVia
{
    OpenBox,
    ShopCoin,
    ShopHeart,
    ShopPiece,
    MultiFuncCoin,
    Resurrect,
}
