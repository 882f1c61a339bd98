using UnityEngine;
using System.Collections.Generic;
using System;
using QuabeRex;

[RequireComponent (typeof(Creature))]
[RequireComponent (typeof(Rigidbody2D))]
public class MobAction : MonoBehaviour 
{
	/// <summary>
	/// Higher number wins. SummonMobs and Stealth share 6, so neither outranks the other.
	/// </summary>
	static readonly Dictionary<MobActionType, int> MobActionPriority = new Dictionary<MobActionType, int> 
	{
		{ MobActionType.BossSpellGeneral,	20},
		{ MobActionType.OnHit,				8},
		{ MobActionType.Attack,				7},
		{ MobActionType.SummonMobs,			6},
		{ MobActionType.Stealth,			6},
		{ MobActionType.UnderFly,			5},
		{ MobActionType.FreeFly,			4},
		{ MobActionType.Jump,				3},
		{ MobActionType.Walk,				1},
	};

	//             BSG,    OnH,     Att,     SM,   Stea,     UF,    FF,       J,     W
	static readonly bool[,] MobActionCoexist =
	{
		/*BSG*/ {false,  false, false,  false,  false, true,  false, false, false},
		/*OnH*/ {false,  false, false,  false,  true,  true,  false, true,  false},
		/*Att*/ {false,  false, false,  false,  false, true,  false, false, false},
		/*SM*/  {false,  false, false,  false,  false, true,  false, true,  false},
		/*Stea*/{false,  true,  false,  false,  false, true,  false, false, false},
		/*UF*/  {true,   false, true,   true,   true,  false, false, false, false},
		/*FF*/  {true,   true,  true,   true,   true,  true,  false, true,  true},
		/*J*/   {false,  true,  false,  true,   false, false, false, false, false},
		/*W*/   {false,  false, false,  false,  false, false, false, false, false},
	};

	/// <summary>
	/// MobActionCoexist lists the types in priority order; this gives each type's row and column,
	/// indexed by its MobActionType value (Walk is row 8, BossSpellGeneral row 0).
	/// </summary>
	static readonly int[] MobActionCoexistIndex = { 8, 2, 7, 6, 5, 4, 3, 1, 0 };

	protected MobActionType		_type;

	/// <summary>
	/// 行为类型
	/// </summary>
	public MobActionType Type {
		get{ return _type;}	
	}
	
	private bool				_enabled;
	protected Rigidbody2D		_rigidBody;
	protected Creature			_creature;
	
	/// <summary>
	/// 禁用本行为类型
	/// </summary>
	public void Disable()
	{
		_enabled = false;
	}

	/// <summary>
	/// 启用本行为类型
	/// </summary>
	public void Enable()
	{
		_enabled = true;
	}

	/// <summary>
	/// action当前是否启用
	/// </summary>
	public bool IsEnabled
	{
		get{ return _enabled;}
	}

	protected virtual void Awake()
	{
		
	}
	/// <summary>
	/// Subclasses set _type in Awake, which runs before this Start and before every Update that
	/// reads it.
	/// </summary>
	protected virtual void Start () 
	{
		_rigidBody = GetComponent<Rigidbody2D>();
		_creature = GetComponent<Creature>();
		Enable ();
	}

	protected virtual int GetDefaultPriority()
	{
		return 0;
	}
	
	// Update is called once per frame
	protected virtual void Update () 
	{
		// A disabled action runs neither check, so one already in CurrentActions stays until
		// something else removes it.
		if (false == _enabled) {
			return;
		}		
		
		// Only one of the two checks runs per frame, chosen by whether the creature already holds
		// this type.
		if (_creature.CurrentActions.ContainsKey (_type))		// already there
		{
			CheckExit();
		}
		else {
			CheckEnter();
		}
	}
	
	//check should matched condition to start this action
	protected virtual void CheckEnter()
	{
		
	}
	
	//check should matched condition to stop this action
	protected virtual void CheckExit()
	{
		
	}
	
	//behaviour when enter// ---------------------------------------------------------------------------
	public virtual void Enter()
	{
	}
	
	//behaviour when on fsm update ---------------------------------------------------------------------------
	public virtual void Execute()
	{
		
	}
	
	//---------------------------------------------------------------------------
	public virtual void Exit()
	{
		
	}
	
	//---------------------------------------------------------------------------
	public void StopAndClear()
	{
		_creature.RemoveMobAction(_type);
	}
	
	//---------------------------------------------------------------------------
	public bool CanCoexistWith(MobAction action)
	{
		// Rows are this action and columns the other, both found through MobActionCoexistIndex. The
		// table is not symmetric: FreeFly's row allows Walk but Walk's row does not allow FreeFly.
		return MobActionCoexist[MobActionCoexistIndex[(int)this._type], MobActionCoexistIndex[(int)action._type]];
	}
	
	//---------------------------------------------------------------------------
	public bool HasHigherPriorityThan(MobAction action)
	{
		// The comparison is strictly greater, so equal priorities never displace each other. A
		// type missing from the table throws KeyNotFoundException.
		return MobActionPriority[_type] > MobActionPriority[action._type];
	}
}
