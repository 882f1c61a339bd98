/*
 * Jitters this object's position every frame for a set duration, by random offsets up to the given
 * intensity on each axis.
 */
using UnityEngine;

public class Shaker : MonoBehaviour								// shake screen
{
	float _duration = 0;
	Vector2 _intensity;

	void Start () 
	{
		_duration = 0;
	}
	
	void Update () 
	{
		if (_duration <= 0) {
			return;
		}
		
		_duration -= Time.deltaTime;
		Vector3 pos = transform.position;

		pos.x += Random.Range(-1f, 1f) * _intensity.x;
		pos.y += Random.Range(-1f, 1f) * _intensity.y;

		// On the final frame y snaps to 0 while x keeps whatever offset it accumulated.
		if (_duration <= 0) 
			pos.y = 0;

		transform.position = pos;
	}
	
	public void Shake(float duration, Vector2 intensity)
	{
		_duration = duration;
		_intensity = intensity;
	}

}
