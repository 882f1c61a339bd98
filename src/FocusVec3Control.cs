/// <summary>
/// Serializable focus settings for a Vector3, holding one FocusControlItem each for x, y and z.
/// </summary>
[System.Serializable]
public struct FocusVec3Control
{
    public FocusControlItem x;
    public FocusControlItem y;
    public FocusControlItem z;
}
