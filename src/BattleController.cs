using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs a battle. A turn is one challenge of the level: the tower starts at full HP and the waves
/// of the level come one after another, the next as soon as the field is clear. The battle is won
/// when no wave is left and no mob lives, and lost when the tower's HP runs out. A later turn of
/// the same battle (StartBattle(false)) keeps the battle's totals, the skill weights, the chest
/// timer and a revive stone already collected. A finished battle's exit is tracked once the items
/// left on the field are credited, and then the game leaves the battle.
/// </summary>
public class BattleController : MonoBehaviour
{
	public static BattleController instance { get; private set; }

	public GameState state { get; private set; }

	/// <summary>
	/// Goods collected in the whole battle.
	/// </summary>
	public BattleStats BattleStats { get; private set; }

	/// <summary>
	/// What was picked up in the current turn.
	/// </summary>
	public BattleTurnStats BattleStatsOnTurn { get; private set; }

	// By id: ids rise as mobs come.
	SortedDictionary<int, GameObject> _mobs = new SortedDictionary<int, GameObject>();
	int[] _skillsRegistered;
	Tower _tower;
	// The level exit of a finished battle, tracked once the items left on the field are credited.
	BattleTrackInfo _exitInfo;

	void Awake()
	{
		instance = this;
		state = GameState.Prepare;
		BattleStats = new BattleStats();
		BattleStatsOnTurn = new BattleTurnStats();
		_skillsRegistered = new int[(int)HeroSkillType.Max];
	}

	/// <summary>
	/// Starts a turn of the battle of the current level; firstTimeIn for the first turn.
	/// </summary>
	public void StartBattle(bool firstTimeIn)
	{
		if (firstTimeIn) {
			BattleStats = new BattleStats();
			_skillsRegistered = new int[(int)HeroSkillType.Max];
		}
		BattleStatsOnTurn = new BattleTurnStats();

		// Mobs left from a lost turn leave the field.
		foreach (GameObject mob in _mobs.Values) {
			if (mob != null) {
				Destroy(mob);
			}
		}
		_mobs.Clear();

		// The turn counts before the item generator asks whether a stone drops in it.
		ResurrectionManager.Instance.UpdateChallengeTurn();
		MobWaveGenerator.Instance.Reset();
		BattleItemGenerator.Instance.Reset(firstTimeIn);
		BattleItemGenerator.Instance.Enable();

		_tower = MobWaveGenerator.Instance.tower;
		_tower.Reset();
		_tower.Enable();

		state = GameState.Running;
		Tracker.Instance.TrackLevelStart(firstTimeIn);
	}

	void Update()
	{
		if (_exitInfo != null && state == GameState.Finished && !ItemsLeft()) {
			Tracker.Instance.TrackLevelExit(_exitInfo.challengeResult == 1, _exitInfo);
			_exitInfo = null;
			GameController.Instance.LeaveBattle();
		}
		if (state != GameState.Running) {
			return;
		}
		if (MobGenerator.instance != null) {
			MobGenerator.instance.UpdateMobGenerate();
		}
		RemoveDeadMobs();

		if (!_tower.GetComponent<HP>().alive) {
			_tower.Die();
			SoundManager.Instance.PlaySound(SoundManager.Instance.lose);
			Finish(false);
			return;
		}

		if (_mobs.Count == 0 && !MobWaveGenerator.Instance.GenerateNextWaveMobs()) {
			User.Instance.AddLevelPassed(LevelController.Instance.CurrentLevel);
			SoundManager.Instance.PlaySound(SoundManager.Instance.win);
			Finish(true);
		}
	}

	void Finish(bool win)
	{
		state = GameState.Finished;
		BattleItemGenerator.Instance.Disable();
		BattleItemGenerator.Instance.OnEnd();
		_tower.Disable();

		BattleTrackInfo info = new BattleTrackInfo();
		info.challengeResult = win ? 1 : 0;
		info.stats = BattleStats;
		// After the last wave the generator's counter stands one past it.
		info.wave = Mathf.Min(MobWaveGenerator.Instance.CurrentWave, LevelController.Instance.GetMaxWave());
		info.skillsUsedNum = (int[])_skillsRegistered.Clone();
		_exitInfo = info;
	}

	/// <summary>
	/// Whether an item is still to be credited: one on the field, or one flying to the UI (where
	/// only the revive stone stays).
	/// </summary>
	static bool ItemsLeft()
	{
		BattleItemGenerator items = BattleItemGenerator.Instance;
		if (items.battleItemHolder.transform.childCount > 0) {
			return true;
		}
		foreach (Transform child in items.UIBattleItemHolder.transform) {
			if (child.tag != "ResurrectionStone") {
				return true;
			}
		}
		return false;
	}

	public void RegisterMob(int id, GameObject mob)
	{
		_mobs[id] = mob;
	}

	/// <summary>
	/// Counts a skill the hero has got in this battle.
	/// </summary>
	public void RegisterSkill(HeroSkillType type)
	{
		_skillsRegistered[(int)type]++;
	}

	/// <summary>
	/// The registered live mobs whose x is within radius of x, in the order they came.
	/// </summary>
	public ArrayList GetMobsInRadius(float x, float radius)
	{
		ArrayList list = new ArrayList();
		foreach (GameObject mob in _mobs.Values) {
			if (IsAlive(mob) && Mathf.Abs(mob.transform.position.x - x) <= radius) {
				list.Add(mob);
			}
		}
		return list;
	}

	public Hero GetHeroInRadius(float x, float radius)
	{
		Hero hero = FindObjectOfType<Hero>();
		if (hero != null && Mathf.Abs(hero.transform.position.x - x) <= radius) {
			return hero;
		}
		return null;
	}

	/// <summary>
	/// The hero when it stands in front of fromX, on the side direction.x points to, within range.
	/// </summary>
	public Hero GetHeroAlongDirection(float fromX, Vector2 direction, float range)
	{
		Hero hero = FindObjectOfType<Hero>();
		if (hero == null) {
			return null;
		}
		float dx = hero.transform.position.x - fromX;
		if (dx * direction.x >= 0 && Mathf.Abs(dx) <= range) {
			return hero;
		}
		return null;
	}

	void RemoveDeadMobs()
	{
		List<int> dead = new List<int>();
		foreach (KeyValuePair<int, GameObject> pair in _mobs) {
			if (!IsAlive(pair.Value)) {
				dead.Add(pair.Key);
			}
		}
		for (int i = 0; i < dead.Count; i++) {
			_mobs.Remove(dead[i]);
		}
	}

	static bool IsAlive(GameObject mob)
	{
		return mob != null && mob.GetComponent<Creature>().hp.alive;
	}
}
