/*
 * Mob action that, once entered, stays active for 0.4 seconds and then removes itself from the
 * creature on its next exit check.
 */
using UnityEngine;
using QuabeRex;

public class OnHit : MobAction 
{
	float			duration = 0.4f;
	float			endTime;
	
	protected override void Awake ()
	{
		_type = MobActionType.OnHit;
	}
	
	protected override void Start ()
	{
		base.Start ();
	}

	protected override void CheckExit ()
	{
		if (Time.time > endTime) {
			StopAndClear ();
		}
	}

	public override void Enter ()
	{
		endTime = Time.time + duration;
	}

	
}
