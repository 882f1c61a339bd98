// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): objects with components, active state, messages by name, Instantiate and Destroy.
// It runs the game's scripts the way Unity does; it is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool _destroyed;
		internal bool _pendingDestroy;

		public string name {
			get {
				Component c = this as Component;
				return c != null && (object)c._gameObject != null ? c._gameObject._ownName : _name;
			}
			set {
				Component c = this as Component;
				if (c != null && (object)c._gameObject != null) { c._gameObject._ownName = value; } else { _name = value; }
			}
		}

		internal string _ownName { get { return _name; } set { _name = value; } }

		public HideFlags hideFlags { get; set; }

		/// <summary>
		/// As in Unity, a destroyed object compares equal to null.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a._destroyed;
			bool bNull = (object)b == null || b._destroyed;
			if (aNull || bNull) { return aNull && bNull; }
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !(o == null); }

		/// <summary>
		/// Equals compares references only, so a destroyed object is not Equal to null here, unlike
		/// Unity, whose Equals, like its == operator, treats a destroyed object as equal to null.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}

		/// <summary>
		/// The object goes at the end of the current frame; a GameObject takes its children with it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null || obj._pendingDestroy) { return; }
			obj._pendingDestroy = true;
			Scene._pendingDestroys.Add(obj);
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			foreach (GameObject go in Scene.LiveObjects()) {
				if (!go.activeInHierarchy) { continue; }
				T c = go.GetComponent<T>();
				if (c != null) { return c; }
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Scene.LiveObjects()) {
				if (!go.activeInHierarchy) { continue; }
				list.AddRange(go.GetComponents<T>());
			}
			return list.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal bool _prefabRoot;
		bool _activeSelf = true;
		Transform _transform;

		public GameObject() : this("GameObject") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			_prefabRoot = prefab;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			Scene._objects.Add(this);
		}

		/// <summary>
		/// A template that never runs: no messages, not found by Find. Its clones run.
		/// </summary>
		public static GameObject CreatePrefab(string name)
		{
			return new GameObject(name, true);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return _activeSelf; } }

		public bool isPrefab {
			get { return _prefabRoot || ((object)_transform.parent != null && _transform.parent.gameObject.isPrefab); }
		}

		public bool activeInHierarchy {
			get { return _activeSelf && ((object)_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool IsLive { get { return !_destroyed && !isPrefab; } }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) { return; }
			bool was = activeInHierarchy;
			_activeSelf = value;
			Scene.OnActivityChanged(this, was);
		}

		internal void SetActiveSilently(bool value) { _activeSelf = value; }

		public T GetComponent<T>() where T : Component
		{
			for (int i = 0; i < _components.Count; i++) {
				T c = _components[i] as T;
				if ((object)c != null && !c._destroyed) { return c; }
			}
			return null;
		}

		public Component GetComponent(Type type)
		{
			for (int i = 0; i < _components.Count; i++) {
				if (type.IsInstanceOfType(_components[i]) && !_components[i]._destroyed) { return _components[i]; }
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			for (int i = 0; i < _components.Count; i++) {
				T c = _components[i] as T;
				if ((object)c != null && !c._destroyed) { list.Add(c); }
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeInHierarchy) { return null; }
			T c = GetComponent<T>();
			if ((object)c != null) { return c; }
			foreach (Transform child in _transform) {
				c = child.gameObject.GetComponentInChildren<T>();
				if ((object)c != null) { return c; }
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}

		void CollectInChildren<T>(List<T> list, bool includeInactive) where T : Component
		{
			if (!includeInactive && !activeInHierarchy) { return; }
			list.AddRange(GetComponents<T>());
			foreach (Transform child in _transform) {
				child.gameObject.CollectInChildren(list, includeInactive);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds the types named by the component's [RequireComponent] attributes first, when missing.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) {
					AddComponent(req.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			if (IsLive && activeInHierarchy) {
				Scene.Awaken(c);
			}
			return c;
		}

		/// <summary>
		/// Only an exact name on an active live object matches here, while Unity also reads a name
		/// containing '/' as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Scene.LiveObjects()) {
				if (go.activeInHierarchy && go.name == name) { return go; }
			}
			return null;
		}

		/// <summary>
		/// Any tag string is accepted in this stub and an unknown one gives null, unlike Unity,
		/// which throws a UnityException for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Scene.LiveObjects()) {
				if (go.activeInHierarchy && go.tag == tag) { return go; }
			}
			return null;
		}

		/// <summary>
		/// Calls the named method, whatever its access, on every script of this object that has it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in _components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb._destroyed) {
					Scene.CallMessage(mb, methodName, value, true);
				}
			}
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }

		public string tag {
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}

		public T GetComponent<T>() where T : Component { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { _gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) { return; }
				_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb != null && mb._awoken && _gameObject.IsLive && _gameObject.activeInHierarchy) {
					Scene.CallMessage(mb, value ? "OnEnable" : "OnDisable", null, false);
					// Disabling a script here also stops its coroutines, while in Unity they keep
					// running and stop only when the GameObject is deactivated or the script is
					// destroyed.
					if (!value) { Scene.StopCoroutines(mb); }
				}
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && _gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;

		public void Invoke(string methodName, float time)
		{
			Scene._invokes.Add(new Scene.PendingInvoke { target = this, method = methodName, time = Time.time + time, order = Scene._invokeOrder++ });
		}

		public void CancelInvoke()
		{
			Scene._invokes.RemoveAll(i => ReferenceEquals(i.target, this));
		}

		/// <summary>
		/// Runs the routine to its first yield at once, then resumes it each frame.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// The routine starts here even on an inactive GameObject and is dropped at the next
			// RunCoroutines pass, while Unity refuses to start it and logs an error.
			Coroutine co = new Coroutine { owner = this, routine = routine };
			Scene.Resume(co);
			return co;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int resumeFrame;
	}

	/// <summary>
	/// Clones a hierarchy as Unity's Instantiate does: serialized fields are copied, references inside
	/// the hierarchy point at the clones, and the clone's scripts wake once it is built.
	/// </summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			Component comp = original as Component;
			// An original that is neither a Component nor a GameObject, such as a Texture2D or an
			// AudioClip, fails this cast with InvalidCastException here, while Unity's Instantiate
			// clones such objects too.
			GameObject source = (object)comp != null ? comp.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneObjects(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			if (position.HasValue) { root.transform.position = position.Value; }
			if (rotation.HasValue) { root.transform.rotation = rotation.Value; }
			if (source.activeSelf) { root.SetActive(true); }
			return (object)comp != null ? map[comp] : root;
		}

		static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone.SetActiveSilently(false);
			clone.tag = source.tag;
			clone.layer = source.layer;
			map[source] = clone;
			Transform st = source.transform, ct = clone.transform;
			map[st] = ct;
			if ((object)parent != null) { ct.SetParent(parent, false); }
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			foreach (Component c in source._components) {
				if (c is Transform || c._destroyed) { continue; }
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc._gameObject = clone;
				clone._components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in st) {
				CloneObjects(child.gameObject, ct, map);
			}
			if ((object)parent != null) { clone.SetActiveSilently(source.activeSelf); }
			return clone;
		}

		internal static bool IsSerializedField(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) { return false; }
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) { return false; }
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) { return true; }
			if (t.IsArray) { return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType()); }
			// A List or array whose elements are themselves Lists or arrays passes this check, so
			// Instantiate copies nested collections here, while Unity's serializer skips nested
			// lists and jagged arrays.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { return IsSerializableType(t.GetGenericArguments()[0]); }
			if (t.Namespace == "UnityEngine" && t.IsValueType) { return true; }
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (IsSerializedField(f)) {
						f.SetValue(to, CopyValue(f.GetValue(from), map));
					}
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null) { return null; }
			Object uo = value as Object;
			if ((object)uo != null) {
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) { return value; }
			Array array = value as Array;
			if (array != null) {
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) { copy.SetValue(CopyValue(array.GetValue(i), map), i); }
				return copy;
			}
			IList list = value as IList;
			if (list != null) {
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list) { copy.Add(CopyValue(item, map)); }
				return copy;
			}
			if (t.IsValueType && t.Namespace == "UnityEngine") { return value; }
			object result = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(value, result, map);
			return result;
		}
	}
}
