/*
 * Mob action that, at random intervals, summons summonNum mobs one at a time at the creature's
 * center, all of one kind picked from mobKeys on Enter. Execute spawns whenever the inner timer
 * passes, spacing summons intervalForEachSummon apart, and CheckExit clears the action once
 * summonCount reaches summonNum.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class SummonMobKeyInfo
{
	public int key;
	public float size;
	public MobBasicInfo info;
}

public class SummonMobsByKey : MobAction
{
	public Section				interval;
	public int					summonNum		= 5;
	public float				intervalForEachSummon = 0.4f;
	public List<SummonMobKeyInfo> mobKeys;
	
	float	_nextSummonTime;
	float	_nextInnerSummonTime;
	
	int		summonCount;
	int		_summonKey;
	
	MobWaveGenerator _mobWaveGenerator;

	protected override void Awake ()
	{
		_type = MobActionType.SummonMobs;
	}

	protected override void Start()
	{
		base.Start ();
		DetermineNextSummon ();
		_mobWaveGenerator = MobWaveGenerator.Instance;
	}

	protected override void CheckEnter()
	{
		if (Time.time >= _nextSummonTime) {
			_creature.ApplyForExecutingMobAction (this, false);		// do not push, generate mobs
			DetermineNextSummon ();
		}
	}
	
	protected override void CheckExit ()
	{
		if (summonCount >= this.summonNum) 
		{
			StopAndClear ();
		}
	}
	
	public override void Execute ()
	{
		if (Time.time >= _nextInnerSummonTime)
		{
			DoSummon ();
			DeterminNextInnerSummon ();
			summonCount++;
		}
	}
	
	private void DoSummon()
	{
		int key = _summonKey;
		// Spacing 0, a batch of 1 and direction 0 put the mob exactly at the center, and bySummon
		// gives it the summon layer.
		_mobWaveGenerator.SpawnMobBatch (mobKeys[key].key, _creature.CenterPosition, 0, mobKeys[key].size, 1, mobKeys[key].info, 0, true);
	}
	
	public override void Enter()
	{
		base.Enter ();
		// A zero inner time makes the first summon happen on the first Execute; with 5 summons 0.4
		// apart they fall at 0, 0.4, 0.8, 1.2 and 1.6 seconds.
		this._nextInnerSummonTime = 0;
		this.summonCount = 0;
		_summonKey = UnityEngine.Random.Range (0, mobKeys.Count);
	}
	
	public override void Exit ()
	{
		base.Exit ();
	}
	
	private void DetermineNextSummon()
	{
		_nextSummonTime = interval.randomValue + Time.time;
	}
	
	private void DeterminNextInnerSummon()
	{
		_nextInnerSummonTime = intervalForEachSummon + Time.time;
	}
}
