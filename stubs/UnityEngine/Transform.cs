// Stand-in for the Unity engine's Transform: a parent/children hierarchy with local and world position,
// rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		readonly List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position {
			get { return (object)_parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = (object)_parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return (object)_parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = (object)_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		/// <summary>
		/// Unlike Unity, whose lossyScale comes from the world matrix and so reflects a rotated
		/// parent, this stub multiplies parent and local scale axis by axis and ignores rotation.
		/// </summary>
		public Vector3 lossyScale {
			get { return (object)_parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Transform parent {
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public Transform root {
			get { return (object)_parent == null ? this : _parent.root; }
		}

		public int childCount { get { return _children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return _children[index]; }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (ReferenceEquals(newParent, _parent)) { return; }
			for (Transform p = newParent; (object)p != null; p = p._parent) {
				if (ReferenceEquals(p, this)) { return; }
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if ((object)_parent != null) { _parent._children.Remove(this); }
			_parent = newParent;
			if ((object)newParent != null) { newParent._children.Add(this); }
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = (object)_parent == null ? Vector3.one : _parent.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (wasActive != gameObject.activeInHierarchy) {
				Scene.PropagateActivity(gameObject, wasActive);
			}
		}

		internal void DetachFromParent()
		{
			if ((object)_parent != null) { _parent._children.Remove(this); }
			_parent = null;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(point, lossyScale);
		}

		public Vector3 TransformPoint(float x, float y, float z)
		{
			return TransformPoint(new Vector3(x, y, z));
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		/// <summary>
		/// Walks a copy of the children, so the loop body may reparent or destroy them.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
	}
}
