/*
 * Mob action that, at random intervals drawn from interval, spawns one wave picked at random from
 * waves through MobWaveGenerator. The spawn happens in Enter, and the next CheckExit clears the
 * action, so it lasts only briefly.
 */
using UnityEngine;
using System;

[Serializable]
public class MobWaveInfo
{
	public int level;
	public int stage;
	public int wave;
}

public class SummonMobs : MobAction
{
	public Section			interval;
	public MobWaveInfo[]	waves;
	
	float	_nextSummonTime;
	float	_nextInnerSummonTime;
	
	int		summonCount;

	protected override void Awake ()
	{
		_type = MobActionType.SummonMobs;
	}
	
	protected override void Start()
	{
		base.Start ();
		DetermineNextSummon ();
	}
	
	protected override void CheckEnter()
	{
		if (Time.time >= _nextSummonTime) {
			// The next summon time is drawn right after applying, counting from now.
			_creature.ApplyForExecutingMobAction (this, false);		// do not push, generate mobs
			DetermineNextSummon ();
		}
	}
	
	protected override void CheckExit ()
	{
		base.CheckExit ();
		StopAndClear ();
	}
	
	public override void Enter()
	{
		base.Enter ();
		// The integer Range excludes its upper bound, so any index in waves can be picked; waves
		// must not be empty.
		int rand = UnityEngine.Random.Range (0, waves.Length);
		MobWaveInfo info = waves [rand];
		MobWaveGenerator.Instance.SpawnMobWave (info.level, info.stage, info.wave);
	}
	
	public override void Exit ()
	{
		base.Exit ();
	}
	
	private void DetermineNextSummon()
	{
		_nextSummonTime = interval.randomValue + Time.time;
	}
}
