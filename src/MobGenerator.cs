/*
 * Spawns timed waves of mobs at a left and right spawn point, then one boss, and registers every
 * spawned object with the battle controller under a new id. Update is empty, so spawning happens
 * only when some caller invokes UpdateMobGenerate. _waveCount and _lastWave carry the progress
 * between calls, and Reset sets them and the id counter back to zero. The developMode flags can
 * shrink waves to one mob, skip the right side or force a single prefab index.
 */
using UnityEngine;
using System;

[Serializable]
public class Spawns
{
	public GameObject	mobLeft;
	public GameObject	mobRight;
}

public class MobGenerator : MonoBehaviour 
{
	public Spawns		spawns;
	
	public GameObject[] mobPrefabs;
	public GameObject	bossPrefab;
	public Tower 		tower;

	public float		waveInterval;
	public int			mobAmountPerWave;
	public int			maxWaveCount;
	
	public DevelopMode	developMode;
	
	int					_mobId;
	float				_lastWave;
	int					_waveCount;
	
	public bool Enable
	{
		get;
		set;
	}
	
	private static MobGenerator _instance;
	public static MobGenerator instance
	{
		get
		{
			return _instance;
		}
	}
	
	void Start () 
	{
		_instance = this;
		Enable = true;
		
		// With the interval at 0, the first UpdateMobGenerate call spawns at once, and that call
		// also turns the generator off, so exactly one wave appears.
		if (developMode.OnlyOneEnemy) 
		{
			waveInterval = 0;
			mobAmountPerWave = 1;
		}
	}

	
	// Update is called once per frame
	void Update () 
	{

	}

	public void UpdateMobGenerate()
	{
		if (false == Enable) return;
		// _lastWave starts at 0, so the first wave waits until Time.time reaches waveInterval;
		// with an interval of 10, waves come at about 10, 20, 30 seconds.
		if (Time.time - _lastWave >= waveInterval)  {
			_waveCount ++;
			_lastWave = Time.time;
			
			// With maxWaveCount 3, waves 1 and 2 spawn regular mobs, wave 3 spawns the boss at the
			// left point, and later waves only raise the counter.
			if (_waveCount < maxWaveCount) 
			{
				SpawnMobWave (UnityEngine.Random.Range(0, mobPrefabs.Length));
			} 
			else if (_waveCount == maxWaveCount) 
			{
				GameObject bossClone = (GameObject)Instantiate (bossPrefab, spawns.mobLeft.transform.position, Quaternion.identity);
				AddCreatureToBattleField(bossClone);
			}
			
			if (developMode.OnlyOneEnemy) 
			{
				Enable = false;
			}
		}
	}
	
	private void SpawnMobWave(int type)
	{
		for (int i=0, count=mobAmountPerWave; i<count; ++i) 
		{
			// Random.value lies in 0..1, so the horizontal offset lies between -2.5 and 2.5 units
			// around the spawn point.
			float offsetX = (UnityEngine.Random.value - 0.5f) * 5;
			Vector3 offset = Vector3.left * offsetX;
			SpawnMobAt(type, spawns.mobLeft.transform.position + offset);
			
			if (developMode.OnlyLeft) 
			{
				continue;
			}
			
			offsetX = (UnityEngine.Random.value - 0.5f) * 5;		
			offset = Vector3.left * offsetX;
			SpawnMobAt(type, spawns.mobRight.transform.position + offset);
		}
	}
	
	private void SpawnMobAt(int type, Vector3 position)
	{
		int index = GetPrefabIndex (type);
		// Adds vertical jitter of up to 0.75 units either way.
		position.y += (UnityEngine.Random.value - 0.5f) * 1.5f;
		GameObject clone = (GameObject)Instantiate (mobPrefabs[index], position, Quaternion.identity);
		AddCreatureToBattleField (clone);
	}
	
	private int GetNextMobId()
	{
		_mobId++;
		return _mobId;
	}
	
	
	private int GetPrefabIndex(int type)
	{
		int index = type;
		// A negative ForcedType keeps the random type; 0 or more replaces it for every mob.
		if (developMode.ForcedType >= 0)
		{
			index = developMode.ForcedType;
		}
		return index;
	}
	
	public void Reset()
	{
		_mobId = 0;
		_waveCount = 0;
		_lastWave = 0;
	}
	
	public void AddCreatureToBattleField(GameObject creatureObj)
	{
		// Ids start at 1 after Reset and rise by one per creature.
		int id = GetNextMobId();
		creatureObj.GetComponent<Creature>().Init(id, 0, tower.gameObject, null);
		BattleController.instance.RegisterMob(id, creatureObj);
	}
}
