/// <summary>
/// Daily diamond states with implicit values: Init 0, Buy 1, Wait 2, Get 3.
/// </summary>
public enum DailyDiamondStatus
{
    Init,
    Buy,
    Wait,
    Get,
}
