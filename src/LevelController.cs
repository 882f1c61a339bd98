using UnityEngine;
using QuabeRex;

/// <summary>
/// Which level and stage is being played. Starts at the player's furthest level; the game may pick
/// another before the battle starts.
/// </summary>
public class LevelController : MonoBehaviour
{
	public static LevelController Instance
	{
		get { return SingleObject.Get<LevelController>(); }
	}

	public int CurrentLevel { get; set; }
	public int CurrentStage { get; set; }

	void Awake()
	{
		CurrentLevel = User.Instance.Level;
		CurrentStage = User.Instance.Stage;
	}

	/// <summary>
	/// Number of waves of the current level and stage.
	/// </summary>
	public int GetMaxWave()
	{
		return Config.Get<LevelConfig>().GetMaxWave(CurrentLevel, CurrentStage);
	}
}
