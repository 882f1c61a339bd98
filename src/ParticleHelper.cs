/*
 * Holds effect prefabs behind an instance set in Start and spawns a given effect at a position
 * moved to the effect depth, scaling its particles.
 */
using UnityEngine;

public class ParticleHelper : MonoBehaviour 
{
	public GameObject	effectDie;
	public GameObject	effectBomb;
	public GameObject	effectIceBomb;
	public GameObject	effectIce;
	public GameObject	effectTowerAttackBoom;
	public GameObject	effectClick;
	public GameObject	effectHit;
	
	private static ParticleHelper _instance;
	public static ParticleHelper instance
	{
		get
		{
			return _instance;
		}
	}
	
	void Start () 
	{
		_instance = this;
	}
	
	public void Show(GameObject prefab, Vector3 position, float scale = 1)
	{
		position.z = Z.Effect;
		GameObject obj = (GameObject)Instantiate (prefab, position, Quaternion.identity);
		
		ParticleScaler scaler = obj.GetComponent<ParticleScaler>();
		// The prefab needs a ParticleScaler; scale multiplies its current value, so 2 doubles
		// particle size.
		scaler.particleScale *= scale;
	}
}
