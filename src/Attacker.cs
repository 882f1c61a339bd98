using UnityEngine;

/// <summary>
/// Tells whether the creature's target is within its reach.
/// </summary>
[RequireComponent(typeof(Creature))]
public class Attacker : MonoBehaviour
{
	/// <summary>
	/// Reach, measured as the gap between the creature and its target (Creature.targetDistance).
	/// </summary>
	public float range;

	public bool isTargetInAttackRange
	{
		get { return GetComponent<Creature>().targetDistance <= range; }
	}
}
