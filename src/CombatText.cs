/*
 * Floating combat label: Init sets its text, color and world position, and the whole object is
 * destroyed 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatText : MonoBehaviour {
    public Text text;

	public CombatText() {
	}

    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }

    #region public methods

    public void Init(Vector3 gamePos, string text, Color color) {
        this.text.text = text;
        this.text.color = color;
        transform.position = gamePos;
        // The 1.5 s lifetime starts at Init, not when the object is created.
        Invoke("RemoveSelf", 1.5f);
    }
    #endregion

    #region private methods
    void RemoveSelf() {
        Destroy(gameObject);
    }
    #endregion
}
