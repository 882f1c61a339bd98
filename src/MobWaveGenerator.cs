/*
 * Spawns mob waves described in LevelConfig for a level, stage and wave, placing each batch at
 * numbered generation points on the left and right and registering every clone with
 * BattleController. Reset copies the current level, stage and maximum wave from LevelController,
 * and each GenerateNextWaveMobs call then advances one wave until it passes that maximum. An
 * enabled ForcedWave replaces this with one fixed wave or one fixed prefab key on every call,
 * without moving the wave counter. SpawnMobBatch is public so summoning actions can spawn single
 * mobs, which it puts on a separate layer.
 */
using UnityEngine;
using System;
using QuabeRex;

[Serializable]
public class MobSpawns
{
	public GameObject[] leftGenePoints;
	public GameObject[] rightGenePoints;
}

[Serializable]
public class MobBasicInfo
{
	public MobBasicInfo(int hp, float summonRate, float mass, float walkForce, float jumpForce)
	{
		this.maxHp = hp;
		this.summonRate = summonRate;
		this.mass = mass;
		this.walkForce = walkForce;
		this.jumpForce = jumpForce;
	}
	
	public int	 maxHp;
	public float summonRate;
	
	public float mass;
	public float walkForce;
	public float jumpForce;
}

[Serializable]
public class HPBarPrefabs
{
	public GameObject normal;
	public GameObject elite;
	public GameObject boss;
}

[System.Serializable]
public class ForcedWave
{
	/// <summary>
	/// ByWave reads level, stage and wave; ByPrefabKey reads prefabKey, num and leftOnly.
	/// </summary>
	public enum ForceWaveMode
	{
		ByWave,
		ByPrefabKey,
	}
	
	public bool enabled;
	public ForceWaveMode mode;
	
	// by wave
	public int		level;
	public int		stage;
	public int		wave;

	// by prefab key
	public int		prefabKey;
	public int		num;

	public bool		leftOnly;
}


public class MobWaveGenerator : MonoBehaviour 
{
	/// <summary>
	/// Layer index given to clones spawned with bySummon set.
	/// </summary>
	private const int _summonMobLayer = 15;
	private int	_mobId;
	
	public bool 						disabled;
	public GameObject[] 				mobPrefabs;
	public GameObject					bossPrefab;
	public MobSpawns 					spawns;
	public Tower 						tower;
	public HPBarPrefabs					hpBarPrefabs;
	public ForcedWave					forceWave;

	private int 						_level;
	private int							_stage;
	private int 						_wave;
	private int							_maxWave;

	public	int							CurrentWave
	{
		get{return _wave;}
	}

	public static MobWaveGenerator	Instance
	{
		get{ return SingleObject.Get<MobWaveGenerator>();}
	}

	public void Reset()
	{
		_mobId = 0;
		_wave = 0;
		// Until Reset runs, _maxWave stays 0, so the first GenerateNextWaveMobs call already
		// returns false.
		_level = LevelController.Instance.CurrentLevel;
		_stage = LevelController.Instance.CurrentStage;
		_maxWave = LevelController.Instance.GetMaxWave ();

		Debug.Log (string.Format ("ResetMobWave level:{0},stage:{1},maxwave:{2}", this._level, this._stage, this._maxWave));
	}

	// return true in case of generate success
	public bool GenerateNextWaveMobs()
	{
		// in case of forced
		if (forceWave.enabled) {
			// The forced branch returns true on every call and never advances _wave.
			if (forceWave.mode == ForcedWave.ForceWaveMode.ByWave) {
				SpawnMobWave (forceWave.level, forceWave.stage, forceWave.wave);
			} else if (forceWave.mode == ForcedWave.ForceWaveMode.ByPrefabKey) {
				SpawnByKey(forceWave.prefabKey, forceWave.num, forceWave.leftOnly);
			}
			return true;
		}


		// The counter rises before the check, so after Reset the first call spawns wave 1; with
		// _maxWave 3 the fourth and later calls return false, and being disabled also still
		// advances the counter.
		_wave++;
		if (_wave > _maxWave || disabled) {
			return false;
		} else {
			SpawnMobWave (_level, _stage, _wave);
			return true;
		}
	}

	private void	SpawnByKey(int key, int num, bool leftOnly)
	{
		// Uses only the first point on each side, with spacing 2 and size 1; the left batch
		// extends to the right and the right batch to the left.
		Vector2 pos = spawns.leftGenePoints [0].transform.position;
		this.SpawnMobBatch (key, pos, 2, 1, num, null, 1);
		if (leftOnly) return;
		pos = spawns.rightGenePoints [0].transform.position;
		this.SpawnMobBatch (key, pos, 2, 1, num, null, -1);
	}

	// ---------------------------------------------------------------------------
	public void SpawnMobWave(int level, int stage, int wave)
	{
		WaveInfo info = Config.Get<LevelConfig> ().GetWaveInfo (level, stage, wave);
		MobGenerateInfo g = null;
		Vector2 pos;
		for (int i=0; i<info.Left.Count; ++i) {
			g = info.Left[i];
			// genePosIndex counts from 1, so index 1 selects the first generation point.
			pos = spawns.leftGenePoints [g.genePosIndex-1].transform.position;
			SpawnMobBatch(g.prefabKey, pos, g.intervalIndex, g.size.randomValue, g.num, g.info, 1);
		}
		for (int i=0; i<info.Right.Count; ++i) {
			g = info.Right[i];
			pos = spawns.rightGenePoints [g.genePosIndex-1].transform.position;
			SpawnMobBatch(g.prefabKey, pos, g.intervalIndex, g.size.randomValue, g.num, g.info, -1);
		}
	}

	// ---------------------------------------------------------------------------
	// toRight: -1 to left; 1 to right;
	public void SpawnMobBatch(int prefabKey, Vector2 startPos, float intervalX, float size, int num, 
	                          MobBasicInfo mobInfo, int toRight, bool bySummon = false)
	{
		GameObject prefab = mobPrefabs [prefabKey];
		if (null != prefab) {
			// The signed step between clones is measured once from the first clone's collider
			// width; with width 1, size 1.5, intervalX 2 and toRight -1 the step is -3, putting
			// clones at startPos.x, startPos.x-3, startPos.x-6.
			float width = -1;
			for (int i=0; i < num; i++) {
				GameObject clone = Instantiate (prefab, Vector2.zero, Quaternion.identity)as GameObject;
				if (width < 0) {
					// Bounds are taken before the clone is scaled, which is why size is multiplied
					// in here.
					width = clone.GetComponent<PolygonCollider2D>().bounds.size.x * size * intervalX * toRight;
				}
				clone.transform.position = new Vector2 (startPos.x + width * i, startPos.y);					// if SummonMobs, startPos should not be the Vector2.zero
				clone.transform.localScale *= size;
				if (bySummon) {
					clone.gameObject.layer = _summonMobLayer;
				}
				AddCreatureToBattleField(clone, prefabKey, mobInfo);
			}
		} else {
			Debug.LogWarning("MobWave --- Can't find prefabIndex:" + prefabKey);
		}
	}

	// ---------------------------------------------------------------------------
	public int GetNextMobId()
	{
		// Ids rise by two, so after Reset the first mob gets 2, then 4, 6 and so on.
		_mobId+=2;
		return _mobId;
	}
	
	public void AddCreatureToBattleField(GameObject creatureObj, int mobKey, MobBasicInfo info = null)
	{
		int id = GetNextMobId();
		creatureObj.GetComponent<Creature>().Init(id, mobKey, tower.gameObject, info);
		BattleController.instance.RegisterMob(id, creatureObj);
	}
}
