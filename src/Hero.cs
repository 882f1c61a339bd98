using UnityEngine;

/// <summary>
/// The player's character. The scene tags and names its object "Hero"; boss spells find it through
/// BattleController and put their buffs on its BuffManager.
/// </summary>
[RequireComponent(typeof(BuffManager))]
public class Hero : MonoBehaviour
{
}
