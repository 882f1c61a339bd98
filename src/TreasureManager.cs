using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the treasure chests won and times the chest that falls from the sky in a battle.
/// </summary>
public class TreasureManager : MonoBehaviour {
    public static TreasureManager Instance {
        get {
            return QuabeRex.SingleObject.Get<TreasureManager>();
        }
    }

    /// <summary>
    /// Seconds into a battle before its sky chest falls, unless the last battle left time over.
    /// </summary>
    public Section interval;

    // -1: the last battle left no chest time over.
    float _savedTime = -1;
    List<TreasureChest> _chests = new List<TreasureChest>();

    public List<TreasureChest> Chests {
        get { return _chests; }
    }

    /// <summary>
    /// The time the last battle saved, used once, else a fresh interval.
    /// </summary>
    public float GetNextTreasureGeneTime() {
        if (_savedTime < 0) {
            return interval.randomValue;
        }
        float time = _savedTime;
        _savedTime = -1;
        return time;
    }

    /// <summary>
    /// remainTime -1 means no chest is pending.
    /// </summary>
    public void SaveTimeForNextBattle(float remainTime) {
        _savedTime = remainTime;
    }

    public void AddTreasure(TreasureChest chest) {
        _chests.Add(chest);
    }
}
