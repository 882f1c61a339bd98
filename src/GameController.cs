using UnityEngine;
using QuabeRex;

/// <summary>
/// The start of the battle scene: enters the battle of the current level with its music.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController Instance
	{
		get { return SingleObject.Get<GameController>(); }
	}

	/// <summary>
	/// True from the start of the battle scene until the battle is over.
	/// </summary>
	public bool IsInBattleEnv { get; private set; }

	void Start()
	{
		IsInBattleEnv = true;
		BattleController.instance.StartBattle(true);
		SoundManager.Instance.ChangeBgm();
	}

	/// <summary>
	/// Leaves the battle that is over, and its music for the peripheral one.
	/// </summary>
	public void LeaveBattle()
	{
		IsInBattleEnv = false;
		SoundManager.Instance.ChangeBgm();
	}
}
