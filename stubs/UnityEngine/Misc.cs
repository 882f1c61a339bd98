// Stand-in for the rest of the Unity engine that the game's scripts touch: camera and screen, console log,
// audio (which logs what it plays instead of sounding), attributes and small enums.
using System;

namespace UnityEngine
{
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
	}

	public enum Space
	{
		World = 0,
		Self = 1,
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute
	{
	}

	public class Texture2D : Object
	{
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>
		/// The camera on the object tagged "MainCamera".
		/// </summary>
		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// Orthographic: the screen spans 2 * orthographicSize in height around the camera; z is the distance in front.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 p = transform.position;
			return new Vector3(
				p.x + (position.x / Screen.width * 2 - 1) * halfWidth,
				p.y + (position.y / Screen.height * 2 - 1) * halfHeight,
				p.z + position.z);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("LogWarning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("LogError: " + message);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip()
		{
		}

		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	/// <summary>
	/// Plays nothing aloud: it logs the clip it plays. A disabled source doesn't play, as in Unity.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		bool _playing;

		public bool isPlaying { get { return _playing && enabled; } }

		public void Play()
		{
			if (!isActiveAndEnabled) {
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			_playing = true;
			Debug.Log("Audio: play " + (clip == null ? "nothing" : clip.name) + " on " + name);
		}

		public void Stop()
		{
			_playing = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Debug.Log("Audio: play " + clip.name);
		}
	}
}
