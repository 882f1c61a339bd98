/*
 * Serializable development switches: two boolean flags and an integer ForcedType.
 */
using UnityEngine;

[System.Serializable]
public struct DevelopMode
{
    public bool OnlyOneEnemy;
    public bool OnlyLeft;
    public int ForcedType;
}
