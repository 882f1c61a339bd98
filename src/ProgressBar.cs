/*
 * Shows a 0..1 progress value by shrinking a bar object along x, relative to the scale it had on
 * Awake.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
	private Vector3 _maxScale;
	private float 	_progress;

	public  GameObject  bar;
	
	public float progress 
	{
		get { return _progress; }
		set 
		{
			// Out-of-range values are clamped, and 0.5 gives half the original x scale.
			_progress = Mathf.Clamp(value,0f, 1f);
			Vector3 newScale = _maxScale;
			newScale.x *= _progress;
			bar.transform.localScale = newScale;
		}
	}

	private void Awake()
	{
		_maxScale = bar.transform.localScale;
		_progress = 1;
	}
}
