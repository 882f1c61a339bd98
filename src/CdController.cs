/*
 * Time-based cooldown counter: elapsed time since _activeTime, scaled by Speed and divided by
 * timeLength, gives progress. Finished also needs the Active flag, which StartCount does not set.
 */
using UnityEngine;
using System;

[Serializable]
public class CdController {
    public float timeLength;

    private float _activeTime;
    private bool _active;
    private float _speed = 1.0f;

    public CdController() {
    }

    #region Properties
    public float Speed {
        get { return _speed; }
        set { _speed = value; }
    }

    public bool Active {
        get { return _active; }
        set { _active = value; }
    }
    #endregion

    public void UpdateActiveTime() {
        _activeTime = Time.time;
    }

    public void ResetActiveTime() {
        _activeTime = 0;
    }

    /**
    *progress begin with zero
    */
    public float GetProgess() {
        // Zero or negative speed never progresses, and zero or negative length counts as done at
        // once. E.g. length 4 with 2 s elapsed and speed 1.5 gives 0.75.
        if (_speed <= 0) {
            return 0.0f;
        }
        if (timeLength <= 0) {
            return 1.0f;
        } else {
            return (Time.time - _activeTime) * _speed / timeLength;
        }
    }

    /// <summary>
    /// Uses elapsed time unscaled, so Speed has no effect here.
    /// </summary>
    public float GetTimeLeft() {
		return timeLength - (Time.time - _activeTime); 
    }

    public bool Finished() {
        return _active && GetProgess() >= 1.0f;
    }

    public void StartCount(float tLength) {
        timeLength = tLength;
        _activeTime = Time.time;
    }

    public override string ToString() {
        return string.Format("Active:{0} {1}/{2} ", Active, timeLength, Time.time - _activeTime);
    }
}
