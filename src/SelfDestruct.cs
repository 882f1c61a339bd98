using UnityEngine;

/// <summary>
/// Destroys its object time seconds after it starts.
/// </summary>
public class SelfDestruct : MonoBehaviour {
    public float time;

    void Start() {
        Invoke("DestroySelf", time);
    }

    void DestroySelf() {
        Destroy(gameObject);
    }
}
