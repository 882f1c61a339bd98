/*
 * Plays sound effects and background music through a scene singleton, and skips effects while the
 * user's Sfx setting is off. Each effect key, whether a clip, a source or a clip array, is
 * throttled by SetStartTime, so the same key cannot restart within MIN_INTERVAL. Background music
 * follows the user's Bgm setting, which is read at start and again whenever that UI property
 * changes.
 */
using System;
using System.Collections.Generic;
using QuabeRex;
using UnityEngine;

[Serializable]
public class BGMSounds
{
	public AudioSource source;
	public AudioClip peripheral;
	public AudioClip[] battleScenes;
}

public class SoundManager : MonoBehaviour 
{	
    public static SoundManager Instance
    {
        get
        {
            return SingleObject.Get<SoundManager>();
        }
    }
	void Start()
	{
		// Registers for changes first, then applies the current setting once so the source starts
		// in the right state.
		UIData.AddListener(UIDataProp.Bgm, OnBgmOnOffSwitch);
		OnBgmOnOffSwitch();
	}

	public BGMSounds bgmSounds;
	
	public AudioClip[] heroAttack;
	public AudioClip hit;
	public AudioClip towerAttack;
	public AudioClip collectCoin;
	public AudioClip skillHolyShield;
	public AudioClip freeze;
	public AudioClip unfreeze;
	public AudioClip win;
	public AudioClip lose;
	public AudioClip skillEnrage;
	public AudioClip skillExplosion;
	public AudioSource skillBlackHole;



	const float MIN_INTERVAL = 0.1f;

	Dictionary<object, float> _startTimes;

	public void PlaySound(AudioClip clip)
	{	
		if (!User.Instance.Sfx) {
			return;
		}

		if (clip == null || !SetStartTime(clip)) {
			return;
		}

		AudioSource.PlayClipAtPoint(clip, Vector3.zero);
    }

	public void PlaySound(AudioSource source)
	{	
		if (!User.Instance.Sfx) {
			return;
		}

		if (source == null || !SetStartTime(source)) {
			return;
		}

		source.Play();
    }

	public void StopSound(AudioSource source)
	{	
		if (source == null) {
			return;
		}
		
		source.Stop();
    }

	public void PlayRandomSound(AudioClip[] clips)
	{
		if (!User.Instance.Sfx) {
			return;
		}
		
		// The array itself is throttled as a key, and PlaySound throttles the chosen clip again. A
		// clip that played on its own less than 0.1 s earlier is therefore skipped.
		if (clips == null || clips.Length == 0 || !SetStartTime(clips)) {
			return;
		}

		AudioClip clip = clips[UnityEngine.Random.Range(0, clips.Length)];
		PlaySound(clip);
	}

	public void ChangeBgm()
	{
		if(GameController.Instance.IsInBattleEnv)
		{
			int index = LevelController.Instance.CurrentLevel;
			// Battle music is chosen by indexing battleScenes with the current level number.
			ChangeBgm(bgmSounds.battleScenes[index]);
		}
		else
		{
			ChangeBgm(bgmSounds.peripheral);
		}
	}

	void ChangeBgm(AudioClip clip)
	{
		// Switches only when the clip differs, so a repeated ChangeBgm call keeps the track
		// playing instead of restarting it.
		if(bgmSounds.source.clip != clip)
		{

			bgmSounds.source.clip = clip;
			bgmSounds.source.Play();
		}
	}

	#region Private Methods

	/// <summary>
	/// Returns true and records the time when more than MIN_INTERVAL (0.1 s) has passed since this
	/// key last played. The stored time starts at 0, so a first call passes once the game has run
	/// longer than MIN_INTERVAL.
	/// </summary>
	bool SetStartTime(object audio) {
		if (_startTimes == null) {
			_startTimes = new Dictionary<object, float>();
		}

		if (!_startTimes.ContainsKey(audio)) {
			_startTimes[audio] = 0;
		}
		
		if (UnityEngine.Time.time - _startTimes[audio] > MIN_INTERVAL) {
			_startTimes[audio] = UnityEngine.Time.time;
			return true;
		} else {
			return false;
		}
	}
	#endregion
	void OnBgmOnOffSwitch(object value = null)
	{
		bgmSounds.source.enabled = User.Instance.Bgm;
	}
}
