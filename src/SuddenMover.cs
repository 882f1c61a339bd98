/*
 * Moves a creature in bursts. At random intervals drawn from moveInterval, it applies an impulse
 * along the creature's direction, but only while the creature is grounded and cannot reach its
 * target.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Creature))]
public class SuddenMover : MonoBehaviour 
{
	public float speed;								//移动速度
	public Section moveInterval;	//移动间隔
	
	public void Disable()
	{
		_enabled = false;
	}
	
	public void Enable()
	{
		_enabled = true;
		DetermineNextMove();
	}

	void Start()
	{
		_rigidBody = GetComponent<Rigidbody2D>();
		_creature = GetComponent<Creature>();
		Enable();
	}
	
	void Update()
	{
		if (!_enabled) {
			return;
		}
		if (_creature.inAir) {
			return;
		}
		var attacker = GetComponent<Attacker> ();
		if (Time.time < _nextMoveTime) {
			return;		
		}
		// Without an Attacker, any positive target distance counts as out of reach; with one, the
		// Attacker's range check decides.
		var cantAttack = attacker == null ? _creature.targetDistance > 0 : !attacker.isTargetInAttackRange;
		if (cantAttack) {
			DoMove ();
			DetermineNextMove ();
		}
	}
	
	void DoMove()
	{
		// Scaling the impulse by mass gives the same velocity change, speed, whatever the body's
		// mass.
		var realSpeed = speed * _rigidBody.mass;
		_rigidBody.AddForce(_creature.direction * realSpeed, ForceMode2D.Impulse);
	}
	
	void DetermineNextMove()
	{
		_nextMoveTime = Time.time + moveInterval.randomValue;
	}
	
	private float _nextMoveTime;
	private bool _enabled;

	private Rigidbody2D _rigidBody;
	private Creature _creature;
}
