/*
 * Shows a clamped 0..1 progress by scaling the second child's sprite along y, relative to its
 * scale at Awake; the object needs at least two children.
 */
using UnityEngine;

public class SummonProgressBar : MonoBehaviour 
{
	private Vector3 _maxScale;
	private float 	_progress;

	private SpriteRenderer _redBar;

	public float Progress
	{
		get{return _progress;}
		set
		{
			_progress = Mathf.Clamp(value, 0f, 1f);
			Vector3 newScale = _maxScale;
			newScale.y *= _progress;
			_redBar.transform.localScale = newScale;
		}
	}

	private void Awake()
	{
		_progress = 1;
		_redBar = transform.GetChild(1).GetComponent<SpriteRenderer>();
		_maxScale = _redBar.transform.localScale;
	}
}
