using UnityEngine;

/// <summary>
/// One kind of pooled object: its prefab and how many copies the pool makes at start.
/// </summary>
[System.Serializable]
public class ObjectPoolEntry {
    public GameObject prefab;
    public int count;

    public ObjectPoolEntry() {
    }
}
