/// <summary>
/// UI data properties with explicit values 0 (Coin) to 11 (Bgm), so each member keeps its number
/// even if the list is reordered.
/// </summary>
public enum UIDataProp
{
    Coin = 0,
    Diamond = 1,
    CurrentLife = 2,
    HeroLevel = 3,
    CurrentWeaponType = 4,
    WeaponPieces = 5,
    MaxLevelPassed = 6,
    HeroSkillLevel = 7,
    FreeCoin = 8,
    FreeWeaponPiece = 9,
    DailyDiamond = 10,
    Bgm = 11,
}
