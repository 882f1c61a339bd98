/*
 * Keeps relics in a single eagerly created instance, keyed by a level and index string, plus
 * per-type totals of their values. The totals are a cache: UpdateRelicsTypeValueCount rebuilds
 * them from the relic map, and getValueCountByRelicType reads only that cache, so it reflects
 * relics as of the last rebuild and returns 0 for types with no relic.
 */
using UnityEngine;
using System.Collections.Generic;

public class RelicInfo
{
	public RelicType type;
	public float value;
}

public class RelicsSystem
{
	private static RelicsSystem _instance = new RelicsSystem();

	private Dictionary<string,RelicInfo> _relics = new Dictionary<string,RelicInfo>();

	private Dictionary<RelicType,float> _relicsTypeValueCount = new Dictionary<RelicType, float>();

	private RelicsSystem()
	{
	}

	public static RelicsSystem Instance
	{
		get
		{return _instance;}
	}

	public string GetRelicKey(int level , int index)
	{
		// Level 3, index 2 gives the key "3_2".
		return level + "_" + index;
	}

	public RelicInfo GetRelic(string key)
	{
		if(_relics.ContainsKey(key))
		{
			return _relics[key];
		}
		// An unknown key gives null rather than throwing.
		return null;
	}

	public RelicInfo GetRelic(int level , int index)
	{
		return GetRelic(GetRelicKey(level,index));
	}

	public string GetRelicDescribe(RelicInfo info)
	{
		return string.Empty;
	}

	public void UpdateRelicsTypeValueCount()
	{
		_relicsTypeValueCount.Clear();
		// Relics of the same type add up; two of one type worth 0.1 and 0.2 yield a total of 0.3.
		foreach(KeyValuePair<string,RelicInfo> item in _relics)
		{
			if(!_relicsTypeValueCount.ContainsKey(item.Value.type))
			{
				_relicsTypeValueCount.Add(item.Value.type , item.Value.value);
			}
			else
			{
				_relicsTypeValueCount[item.Value.type] += item.Value.value;
			}
		}
	}

	public float getValueCountByRelicType(RelicType type)
	{
		if(_relicsTypeValueCount.ContainsKey(type))
		{
			return _relicsTypeValueCount[type];
		}
		else
		{
			return 0;
		}
	}

}
