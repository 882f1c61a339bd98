using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps inactive copies of its entries' prefabs for reuse. Copies carry their prefab's name,
/// which is how they are matched to an entry.
/// </summary>
public class ObjectPool : MonoBehaviour {
    public ObjectPoolEntry[] entries;

    List<GameObject>[] _pooled;

    void Awake() {
        _pooled = new List<GameObject>[entries.Length];
        for (int i = 0; i < entries.Length; i++) {
            _pooled[i] = new List<GameObject>();
        }
    }

    // Copies are made in Start, once the rest of the scene exists for their OnEnable.
    void Start() {
        for (int i = 0; i < entries.Length; i++) {
            for (int n = 0; n < entries[i].count; n++) {
                PoolObject(CreateObject(entries[i].prefab));
            }
        }
    }

    GameObject CreateObject(GameObject prefab) {
        GameObject go = Instantiate(prefab);
        go.name = prefab.name;
        return go;
    }

    /// <summary>
    /// An active copy of the entry whose prefab is named objectType: a pooled one when there is
    /// one, else a new one, or null when onlyPooled (or no entry has that name).
    /// </summary>
    public GameObject GetObjectForType(string objectType, bool onlyPooled) {
        for (int i = 0; i < entries.Length; i++) {
            if (entries[i].prefab.name != objectType) { continue; }

            List<GameObject> pooled = _pooled[i];
            if (pooled.Count > 0) {
                GameObject go = pooled[pooled.Count - 1];
                pooled.RemoveAt(pooled.Count - 1);
                go.transform.SetParent(null, true);
                go.SetActive(true);
                return go;
            }
            if (!onlyPooled) {
                return CreateObject(entries[i].prefab);
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// Deactivates obj and keeps it under the pool for reuse.
    /// </summary>
    public void PoolObject(GameObject obj) {
        for (int i = 0; i < entries.Length; i++) {
            if (entries[i].prefab.name == obj.name) {
                obj.SetActive(false);
                obj.transform.SetParent(transform, true);
                _pooled[i].Add(obj);
                return;
            }
        }
    }
}
