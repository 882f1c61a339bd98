/*
 * Mob action that starts only when the creature has no current action, faces the tower, plays the
 * walk animation, and pushes the body along the creature's direction each execute.
 */
using UnityEngine;

public class Walk : MobAction 
{
	public float	walkForce = 110f;

	protected override void Awake ()
	{
		_type = MobActionType.Walk;
	}
	
	protected override void Start ()
	{
		base.Start ();
	}
	
	protected override void CheckEnter()
	{
		if (_creature.HasNoMobAction ())
			_creature.ApplyForExecutingMobAction (this, true);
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
	
	public override void Execute()
	{
		float force = walkForce * _creature.SpeedFactor;
		// Scaling by mass keeps acceleration the same for any mass; walkForce 110 at speed factor
		// 1 gives 110 times the mass.
		Vector2 forceVector = _creature.direction * force * _rigidBody.mass;
		_rigidBody.AddRelativeForce(forceVector);
	}
}
