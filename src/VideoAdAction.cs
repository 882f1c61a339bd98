/// <summary>
/// Video ad events with explicit values 1 (ShowEnter) to 8 (GetAward).
/// </summary>
public enum VideoAdAction
{
    ShowEnter = 1,
    ClickEnter = 2,
    CancalPlay = 3,
    ClickPlay = 4,
    BreakPlay = 5,
    FailedPlay = 6,
    SuccessPlay = 7,
    GetAward = 8,
}
