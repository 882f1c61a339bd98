/*
 * Serializable inspector data: Section gives a random float between min and max, and PropValue
 * pairs a name with a value.
 */
using QuabeRex.Actions;
using UnityEngine;

[System.Serializable]
public class Section {
    public float min;
    public float max;

    public Section() {
    }

	#region properties
	public float randomValue {
		get { return Random.Range(min, max); }
	}
    #endregion
}

[System.Serializable]
public class PropValue {
    public string name;
    public float value;

    public PropValue() {
    }
}
