/*
 * Counts challenge turns and decides when a resurrection stone is generated. The target turn is
 * the current turn plus a random draw from the configured drop range, set on Start and on every
 * UpdateGenerateTurn call, while UpdateChallengeTurn advances the count. Generation time then
 * depends on whether the target turn is reached exactly or passed.
 */
using UnityEngine;
using QuabeRex;

public class ResurrectionManager : MonoBehaviour
{

	public static ResurrectionManager Instance{
		get{return SingleObject.Get<ResurrectionManager> ();}	
	}

	
	private ResurrectionConfig	_config;

	private int _stoneNum;

	private int _turnToGenerateStone;

	public int CurrentTurn
	{
		get; private set;
	}

	void Awake () 
	{
		this.CurrentTurn = 0;
		this._turnToGenerateStone = 0;
		this._stoneNum = 0;

		_config = Config.Get<ResurrectionConfig> ();
	}

	void Start()
	{
		UpdateGenerateTurn ();
	}

	public void UpdateChallengeTurn()
	{
		CurrentTurn++;
	}

	public void UpdateGenerateTurn()
	{
		// The random draw is truncated to int, so a draw of 2.7 sets the target two turns ahead.
		_turnToGenerateStone = this.CurrentTurn + (int)_config.resurrectionStoneDropSection.randomValue;
	}

	public bool WillGenerateStoneInThisTurn()
	{
		return this.CurrentTurn >= _turnToGenerateStone;
	}

	public float GetGenerateTime()
	{
		// Exactly on the target turn uses the normal range, past it the fast range, and before it
		// the result is -1.
		if (CurrentTurn > this._turnToGenerateStone) {
			return _config.fastResurrectSection.randomValue; 
		} else if (CurrentTurn == this._turnToGenerateStone) {
			return _config.normalResurrectSection.randomValue;
		} else {
			Debug.LogError("should not be here");
			return -1;
		}
	}
}
