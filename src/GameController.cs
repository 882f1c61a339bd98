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
	/// True once the battle scene has started.
	/// </summary>
	public bool IsInBattleEnv { get; private set; }

	void Start()
	{
		IsInBattleEnv = true;
		BattleController.instance.StartBattle(true);
		SoundManager.Instance.ChangeBgm();
	}
}
