/*
 * Mob action that fades the creature's skeleton alpha to hidePercentage, holds it for duration
 * seconds, fades back to full, then ends itself. A small state machine drives this: Execute
 * advances the fades and the hold, and CheckExit clears the action once the fade back has run its
 * full time. Start also subscribes to the creature's action-entered event, so the action applies
 * itself again, with false, whenever Walk is entered.
 */
using UnityEngine;
using QuabeRex;

public class Stealth : MobAction 
{
	private enum StealthState
	{
		enterStealth,
		exitStealth,
		InStealth,
	}
	
	public float	duration		= 1f;
	public float	hidePercentage;
	/// <summary>
	/// Length of both the fade out and the fade back in.
	/// </summary>
	private float	_enterDuration = 1f;
	
	float			nextShowTime;
	float			_enterTime;
	float			_fromAlpha;
	float			_toAlpha;
	StealthState	_state;
	
	SkeletonAnimation	_sa;
	
	protected override void Awake ()
	{
		_type = MobActionType.Stealth;
	}

	protected override void Start ()
	{
		base.Start ();
		_creature.OnMobActionEnter += OnWalkEnter;
		_sa = GetComponentInChildren<SkeletonAnimation>();
	}
	
	public override void Enter ()
	{
		if (null == _sa) {
			Debug.LogWarning ("Do stealth on null skeleton");
			return;
		}
		
		TranslateToState(StealthState.enterStealth);
	}
	
	public override void Exit ()
	{
		if (null != _sa) {
			// Exit restores full opacity regardless of which state the action ended in.
			this._sa.Skeleton.A = 1;
		}
	}
	
	protected override void CheckExit ()
	{
		if (_state == StealthState.exitStealth) 
		{
			// Ends only after the fade back has run _enterDuration, so alpha has reached 1 by
			// then.
			if (Time.time - _enterTime > _enterDuration) 
			{
				StopAndClear ();
			}
		}
	}
	
	private void DoStealth()
	{
		// Lerp clamps the factor to 1, so alpha settles on the target; fading from 1 to 0.2, half
		// a second in gives 0.6.
		float factor = (Time.time - _enterTime) / _enterDuration;
		_sa.Skeleton.A = Mathf.Lerp (_fromAlpha, _toAlpha, factor);
		if (StealthState.enterStealth == _state && factor >= 1f) {
			TranslateToState (StealthState.InStealth);
		}
	}
	
	// a very basic finite state setup
	private void TranslateToState(StealthState targetState)
	{
		// _state starts as enterStealth, so Enter re-enters that state and restarts its timer and
		// starting alpha.
		ExitState (_state);
		_state = targetState;
		EnterState (_state);
	}
	
	private void ExitState(StealthState state)
	{
	}
	
	private void EnterState(StealthState state)
	{
		// Each state entry takes the current alpha as its start, so a fade begins where the
		// previous one stopped.
		this._fromAlpha = this._sa.skeleton.A;
		_enterTime = Time.time;
		if (StealthState.enterStealth == state) {
			this._toAlpha = hidePercentage;
		} else if (StealthState.exitStealth == state) {
			this._toAlpha = 1.0f;
		} else if (StealthState.InStealth == state) {
			// The hold only sets a deadline; alpha stays where the fade left it.
			nextShowTime = Time.time + duration;
		}
	}
	
	public  override void Execute ()
	{
		// Enter can't refuse, so an action entered with no skeleton leaves on its first frame.
		if (null == _sa) {
			StopAndClear ();
			return;
		}
		switch (_state) {
		case StealthState.enterStealth: 
			DoStealth ();
			break;
		case StealthState.exitStealth: 
			DoStealth ();
			break;
		case StealthState.InStealth:
			if (Time.time > nextShowTime) {
				TranslateToState (StealthState.exitStealth);
			}
			break;
		}	
	}
	
	private void OnWalkEnter(MobActionType type)
	{
		if (type == MobActionType.Walk) {
			_creature.ApplyForExecutingMobAction (this, false);		// this action is special, it does not block other actions to execute
		}
	}
}
