/*
 * Plays a cyclic combo: each DoAction plays the next ComboAction animation on animTrack, with an
 * optional blade shadow, and starts again from the first after a pause of resetTimeout or more.
 * OnHit then shakes the camera using the settings of the action played last.
 */
using UnityEngine;
using System;

[Serializable]
public class ComboAction {
    public string name;
    public float shakeDuration;
    public Vector2 shakeIntensity;
}

[RequireComponent(typeof(SkeletonAnimation))]
public class ComboAnimator : MonoBehaviour {
    public GameObject bladeShadowPrefab;
    public ComboAction[] actionSerial;
    public float resetTimeout = 1.0f;
    public int animTrack = 1; 

    private float _lastActionTime = 0.0f;
    private int _currentAction = 0;
    private int _lastAction = 0;
    private SkeletonAnimation _anim;

	public ComboAnimator() {
	}

    void Start() {
        _lastActionTime = 0.0f;
        _currentAction = 0;
        _lastAction = 0;
        _anim = GetComponent<SkeletonAnimation>();
    } 

    public void Reset() {
        _currentAction = 0;
        _lastAction = 0;
    }

    public void DoAction() {
        if (actionSerial.Length == 0) {
            return;
        }
        // E.g. with three actions and resetTimeout 1, calls 0.2 s apart play 0, 1, 2, 0, and a 1.2
        // s gap restarts at 0. _lastActionTime starts at 0, so a first call made after one second
        // of game time also resets.
        float delta = Time.time - _lastActionTime;
        if (delta >= resetTimeout) {
            Reset();
        }
        ComboAction one = actionSerial[_currentAction];
        // Clearing the track first cuts off a combo animation that is still playing.
        _anim.state.ClearTrack(animTrack);
        _anim.state.SetAnimation(animTrack, one.name, false);
        if (bladeShadowPrefab != null) {
            GameObject shadow = Instantiate(bladeShadowPrefab);
            shadow.transform.SetParent(transform, false);
            shadow.AddComponent<QuabeRex.SpineDestroyer>();
            shadow.GetComponent<QuabeRex.SpineDestroyer>().animationName = one.name;
        }
        _lastAction = _currentAction;
        _currentAction = (_currentAction + 1) % actionSerial.Length;
        _lastActionTime = Time.time;
    }

    public void OnHit() {
        // _currentAction has already moved on, so _lastAction identifies the action that landed
        // the hit.
        ComboAction lastAction = actionSerial[_lastAction];
        if (lastAction.shakeDuration > 0) {
            Camera.main.GetComponent<Shaker>().Shake(lastAction.shakeDuration, lastAction.shakeIntensity);
        }
    }
}
