/*
 * Mob action that requests itself whenever it isn't running and, on each execute, pushes the body
 * along the creature's direction with force scaled by speed factor and mass, turning to face the
 * tower while far enough away from it.
 */
using UnityEngine;

public class UnderFly : MobAction 
{
	public float	underflyForce = 20f;
	public float	distanceToTowerWhenTurn = 2f;

	float _towerPositionX;

	protected override void Awake ()
	{
		_type = MobActionType.UnderFly;
	}
		
	protected override void Start ()
	{
		base.Start ();
		// The tower's x is read once here, so later movement of the target isn't seen.
		_towerPositionX = _creature.target.transform.position.x;
	}
	
	protected override void CheckEnter()
	{
		if (false == _creature.IsDoingAction(_type))
			_creature.ApplyForExecutingMobAction (this, true);
	}
	
	public override void Execute()
	{
		if (false == IsEnabled)
			return;
	
		float force = underflyForce * _creature.SpeedFactor;
		Vector2 forceVector = _creature.direction * force * _rigidBody.mass;
		_rigidBody.AddRelativeForce(forceVector);
		
		// Within distanceToTowerWhenTurn of the tower horizontally the creature keeps its current
		// facing instead of turning again.
		if (Mathf.Abs (_towerPositionX - transform.position.x) > distanceToTowerWhenTurn)
			_creature.FaceTheTower ();
	}
	
	public override void Enter()
	{
		_creature.FaceTheTower ();
		_creature.AnimStartWalk ();
	}
	
	public override void Exit()
	{
		_creature.AnimStopWalk ();
	}
}
