// Stand-in for the Unity engine's 2D physics, kept plain: bodies keep a velocity that forces change and that
// moves them each frame; there is no gravity and no collision solving (the host delivers collision and
// trigger messages). Colliders and renderers have bounds from a size the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1,
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		[SerializeField] float _mass = 1;
		public float drag;
		public bool isKinematic;

		public float mass {
			get { return _mass; }
			set { _mass = value; }
		}

		public void AddForce(Vector2 force)
		{
			AddForce(force, ForceMode2D.Force);
		}

		/// <summary>
		/// Force adds F/m per second of the current frame, Impulse adds F/m at once; a kinematic body ignores both.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (isKinematic) { return; }
			velocity += force / _mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
		}

		public void AddRelativeForce(Vector2 relativeForce)
		{
			AddForce(transform.rotation * (Vector3)relativeForce, ForceMode2D.Force);
		}

		internal void Simulate(float dt)
		{
			if (isKinematic) { return; }
			velocity *= Mathf.Max(0f, 1f - drag * dt);
			transform.position += (Vector3)(velocity * dt);
		}
	}

	public class Collider2D : Behaviour
	{
		[SerializeField] Vector2 _size = Vector2.one;
		public Vector2 offset;
		public bool isTrigger;

		/// <summary>
		/// The collider's unscaled size; the host sets it, as a sprite's shape would.
		/// </summary>
		public Vector2 size {
			get { return _size; }
			set { _size = value; }
		}

		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + (Vector3)offset, new Vector3(_size.x * Mathf.Abs(s.x), _size.y * Mathf.Abs(s.y), 0));
			}
		}

		/// <summary>
		/// True when both colliders are active and their bounds overlap in x and y.
		/// </summary>
		public bool IsTouching(Collider2D collider)
		{
			if (collider == null || !isActiveAndEnabled || !collider.isActiveAndEnabled) { return false; }
			Bounds a = bounds, b = collider.bounds;
			return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class PolygonCollider2D : Collider2D
	{
	}

	public class Collision2D
	{
		public Collision2D(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; private set; }
	}

	public static class Physics2D
	{
		internal static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> _ignored = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
		{
			KeyValuePair<Collider2D, Collider2D> a = new KeyValuePair<Collider2D, Collider2D>(collider1, collider2);
			KeyValuePair<Collider2D, Collider2D> b = new KeyValuePair<Collider2D, Collider2D>(collider2, collider1);
			if (ignore) {
				_ignored.Add(a);
				_ignored.Add(b);
			} else {
				_ignored.Remove(a);
				_ignored.Remove(b);
			}
		}

		public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2)
		{
			return _ignored.Contains(new KeyValuePair<Collider2D, Collider2D>(collider1, collider2));
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Vector3 _size = Vector3.one;

		public Vector3 size {
			get { return _size; }
			set { _size = value; }
		}

		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(_size.x * Mathf.Abs(s.x), _size.y * Mathf.Abs(s.y), _size.z * Mathf.Abs(s.z)));
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}

		public void MoveRotation(Quaternion rot)
		{
			transform.rotation = rot;
		}
	}

	public class Joint : Component
	{
		public Vector3 connectedAnchor;
	}
}
