using UnityEngine;

/// <summary>
/// The mob's attack: it runs while the target is within reach, playing the attack animation and
/// hitting the target tower with damage once per interval, and leaves once the target is out of
/// reach, so that Walk comes back.
/// </summary>
[RequireComponent(typeof(Creature))]
public class Attacker : MobAction
{
	/// <summary>
	/// Reach, measured as the gap between the creature and its target (Creature.targetDistance).
	/// </summary>
	public float range;
	public float damage;
	/// <summary>
	/// Seconds between two hits.
	/// </summary>
	public float interval = 1f;

	float _nextAttackTime;

	public bool isTargetInAttackRange
	{
		get { return GetComponent<Creature>().targetDistance <= range; }
	}

	protected override void Awake()
	{
		_type = MobActionType.Attack;
	}

	protected override void CheckEnter()
	{
		if (isTargetInAttackRange) {
			_creature.ApplyForExecutingMobAction(this);
		}
	}

	protected override void CheckExit()
	{
		if (!isTargetInAttackRange) {
			StopAndClear();
		}
	}

	public override void Execute()
	{
		if (Time.time < _nextAttackTime) {
			return;
		}
		_creature.AnimAttack();
		_creature.target.GetComponent<Tower>().TakeHit(damage);
		_nextAttackTime = Time.time + interval;
	}

	public override void Exit()
	{
		_creature.AnimStopAttack();
	}
}
