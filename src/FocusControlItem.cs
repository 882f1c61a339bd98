/// <summary>
/// Serializable per-axis focus setting: an enable flag, a selfLimit flag and its min and max
/// bounds.
/// </summary>
[System.Serializable]
public struct FocusControlItem
{
    public bool enable;
    public bool selfLimit;
    public float minSelfLimit;
    public float maxSelfLimit;
}
