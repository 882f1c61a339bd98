// Stand-in for the Spine runtime (spine-csharp) and its Unity renderer (spine-unity). There are no
// skeleton files or meshes here: a skeleton keeps its alpha, and the animation state keeps what
// plays on each track and moves it on with time, so a run can read which animation is playing.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Comes with its MeshRenderer, as spine-unity's does.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class SkeletonRenderer : MonoBehaviour
{
	public Spine.Skeleton skeleton = new Spine.Skeleton();
}

public class SkeletonAnimation : SkeletonRenderer
{
	public Spine.AnimationState state = new Spine.AnimationState();

	public Spine.Skeleton Skeleton {
		get { return skeleton; }
	}

	void Update()
	{
		state.Update(Time.deltaTime);
	}
}

public class SkeletonUtilityBone : MonoBehaviour
{
	public string boneName;
}

namespace Spine
{
	public class Skeleton
	{
		/// <summary>
		/// Alpha of the whole skeleton.
		/// </summary>
		public float A { get; set; } = 1;

		/// <summary>
		/// Puts bones and slots back in their setup pose; the stand-in has none to move.
		/// </summary>
		public void SetToSetupPose()
		{
		}
	}

	public class Animation
	{
		public Animation(string name, float duration)
		{
			Name = name;
			Duration = duration;
		}

		public string Name { get; private set; }
		public float Duration { get; private set; }
	}

	/// <summary>
	/// One animation playing, or queued, on a track.
	/// </summary>
	public class TrackEntry
	{
		public Animation Animation { get; internal set; }
		public bool Loop { get; internal set; }
		/// <summary>
		/// Seconds played so far.
		/// </summary>
		public float Time { get; internal set; }
		/// <summary>
		/// Seconds after the start of the entry before it that this one starts.
		/// </summary>
		public float Delay { get; internal set; }
		public TrackEntry Next { get; internal set; }

		public override string ToString()
		{
			return Animation.Name;
		}
	}

	/// <summary>
	/// What plays on each track, moved on by Update as spine-csharp 2.x does: a non-looping entry
	/// completes at its duration and, with nothing queued, leaves its track empty; a queued entry
	/// starts once the entry before it has played for the queued entry's delay.
	/// </summary>
	public class AnimationState
	{
		readonly List<TrackEntry> _tracks = new List<TrackEntry>();

		/// <summary>
		/// Length of an animation that Durations doesn't name.
		/// </summary>
		public float DefaultDuration { get; set; } = 1f;

		/// <summary>
		/// Lengths by animation name.
		/// </summary>
		public Dictionary<string, float> Durations { get; } = new Dictionary<string, float>();

		/// <summary>
		/// Fired when an entry reaches its end (each loop for a looping one).
		/// </summary>
		public event Action<TrackEntry> Complete;

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < _tracks.Count ? _tracks[trackIndex] : null;
		}

		/// <summary>
		/// Plays the animation at once, dropping what played or waited on the track.
		/// </summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = NewEntry(animationName, loop);
			SetCurrent(trackIndex, entry);
			return entry;
		}

		/// <summary>
		/// Queues the animation after the last entry of the track, or plays it at once on an empty
		/// track. A delay of 0 or less counts from the end of the entry before it.
		/// </summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = NewEntry(animationName, loop);
			TrackEntry last = GetCurrent(trackIndex);
			if (last == null) {
				SetCurrent(trackIndex, entry);
				return entry;
			}
			while (last.Next != null) {
				last = last.Next;
			}
			last.Next = entry;
			entry.Delay = delay <= 0 ? delay + last.Animation.Duration : delay;
			return entry;
		}

		public void ClearTrack(int trackIndex)
		{
			if (trackIndex < _tracks.Count) {
				_tracks[trackIndex] = null;
			}
		}

		public void ClearTracks()
		{
			_tracks.Clear();
		}

		public void Update(float delta)
		{
			for (int i = 0; i < _tracks.Count; i++) {
				TrackEntry current = _tracks[i];
				if (current == null) {
					continue;
				}
				float last = current.Time;
				current.Time += delta;
				float end = current.Animation.Duration;
				bool completed = current.Loop
					? end > 0 && Math.Floor(current.Time / end) > Math.Floor(last / end)
					: last < end && current.Time >= end;
				if (completed && Complete != null) {
					Complete(current);
				}
				if (_tracks[i] != current) {
					continue;
				}
				TrackEntry next = current.Next;
				if (next != null) {
					if (current.Time >= next.Delay) {
						next.Time = current.Time - next.Delay;
						_tracks[i] = next;
					}
				} else if (!current.Loop && current.Time >= end) {
					_tracks[i] = null;
				}
			}
		}

		TrackEntry NewEntry(string animationName, bool loop)
		{
			float duration;
			if (!Durations.TryGetValue(animationName, out duration)) {
				duration = DefaultDuration;
			}
			TrackEntry entry = new TrackEntry();
			entry.Animation = new Animation(animationName, duration);
			entry.Loop = loop;
			return entry;
		}

		void SetCurrent(int trackIndex, TrackEntry entry)
		{
			while (_tracks.Count <= trackIndex) {
				_tracks.Add(null);
			}
			_tracks[trackIndex] = entry;
		}
	}

	public class AtlasPage
	{
	}

	public class ExposedList<T>
	{
	}

	public class Event
	{
	}
}
