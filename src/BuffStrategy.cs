/// <summary>
/// Two buff strategies with implicit values: RefreshDuration is 0 and Ignore is 1.
/// </summary>
public enum BuffStrategy
{
    RefreshDuration,

    Ignore,
}
