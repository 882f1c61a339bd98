using UnityEngine;

/// <summary>
/// Hit points of a mob or of the tower. Full on Awake and on Reset.
/// </summary>
public class HP : MonoBehaviour
{
	public float maxHp = 100f;
	public float currentHp;

	public bool alive
	{
		get { return currentHp > 0; }
	}

	void Awake()
	{
		Reset();
	}

	public void Reset()
	{
		currentHp = maxHp;
	}

	public void TakeHit(float damage)
	{
		currentHp = Mathf.Max(0f, currentHp - damage);
	}
}
