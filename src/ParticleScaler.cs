using UnityEngine;

/// <summary>
/// Scales its effect object by particleScale when it starts; ParticleHelper.Show sets the value
/// right after spawning the effect.
/// </summary>
public class ParticleScaler : MonoBehaviour {
    public float particleScale = 1;

    void Start() {
        transform.localScale = transform.localScale * particleScale;
    }
}
