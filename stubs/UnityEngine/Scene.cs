// Stand-in for the Unity engine's player loop. Unity itself runs the frames; here the host does, with
// Scene.Step (one frame) and Scene.Clear (an empty scene at time 0). Messages are found by name on the
// most derived declaration, private ones too, as Unity finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Scene
	{
		internal class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public long order;
		}

		internal static readonly List<GameObject> _objects = new List<GameObject>();
		internal static readonly List<Object> _pendingDestroys = new List<Object>();
		internal static readonly List<PendingInvoke> _invokes = new List<PendingInvoke>();
		internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		internal static long _invokeOrder;

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> _methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>
		/// Exceptions thrown by scripts during the frames; Unity logs them and goes on, and so does this loop.
		/// </summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>
		/// Runs one frame: Start of new scripts, FixedUpdate, physics, Update, due Invokes, coroutines,
		/// LateUpdate, then the Destroys of the frame.
		/// </summary>
		public static void Step(float dt = 1f / 60)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			Time.frameCount++;

			List<MonoBehaviour> scripts = ActiveScripts();
			foreach (MonoBehaviour mb in scripts) {
				if (!mb._started && Runs(mb)) {
					mb._started = true;
					CallMessage(mb, "Start", null, false);
				}
			}
			// FixedUpdate and the physics step run exactly once per Step with the frame's dt here,
			// while Unity runs them zero or more times per frame on a fixed timestep and gives
			// fixedDeltaTime as deltaTime inside FixedUpdate.
			Broadcast(scripts, "FixedUpdate");
			foreach (GameObject go in LiveObjects()) {
				if (!go.activeInHierarchy) { continue; }
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if ((object)body != null) { body.Simulate(dt); }
			}
			Broadcast(scripts, "Update");
			RunInvokes();
			RunCoroutines();
			Broadcast(scripts, "LateUpdate");
			ProcessDestroys();
		}

		/// <summary>
		/// Steps frames until the given time has passed.
		/// </summary>
		public static void Run(float seconds, float dt = 1f / 60)
		{
			float end = Time.time + seconds - dt * 0.5f;
			while (Time.time < end) { Step(dt); }
		}

		/// <summary>
		/// Empties the scene at once and sets the clock back to 0.
		/// </summary>
		public static void Clear()
		{
			foreach (GameObject go in _objects.ToArray()) {
				go._destroyed = true;
				foreach (Component c in go._components) { c._destroyed = true; }
			}
			_objects.Clear();
			_pendingDestroys.Clear();
			_invokes.Clear();
			_coroutines.Clear();
			Errors.Clear();
			Physics2D._ignored.Clear();
			Time.time = 0;
			Time.deltaTime = 0;
			Time.frameCount = 0;
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in _objects.ToArray()) {
				if (go.IsLive) { yield return go; }
			}
		}

		static List<MonoBehaviour> ActiveScripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects()) {
				if (!go.activeInHierarchy) { continue; }
				foreach (Component c in go._components) {
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null && mb._awoken) { list.Add(mb); }
				}
			}
			return list;
		}

		static bool Runs(MonoBehaviour mb)
		{
			GameObject go = mb._gameObject;
			return !mb._destroyed && !mb._pendingDestroy && mb.enabled && !go._pendingDestroy && go.IsLive && go.activeInHierarchy;
		}

		static void Broadcast(List<MonoBehaviour> scripts, string message)
		{
			foreach (MonoBehaviour mb in scripts) {
				if (mb._started && Runs(mb)) { CallMessage(mb, message, null, false); }
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (_methods.TryGetValue(key, out found)) { return found; }
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) { found = m; break; }
				}
				if (found != null) { break; }
			}
			_methods[key] = found;
			return found;
		}

		/// <summary>
		/// Calls a message on one script; an exception is logged and kept in Errors, as Unity goes on after one.
		/// </summary>
		internal static void CallMessage(MonoBehaviour target, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) { return; }
			object result = null;
			try {
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { withArg ? arg : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
				result = m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Report(e.InnerException ?? e);
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null) { target.StartCoroutine(routine); }
		}

		static void Report(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Awaken(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null || mb._awoken) { return; }
			mb._awoken = true;
			CallMessage(mb, "Awake", null, false);
			if (mb.enabled && !mb._destroyed && mb._gameObject.activeInHierarchy) {
				CallMessage(mb, "OnEnable", null, false);
			}
		}

		internal static void OnActivityChanged(GameObject go, bool wasActive)
		{
			if (!go.IsLive || wasActive == go.activeInHierarchy) { return; }
			PropagateActivity(go, wasActive);
		}

		/// <summary>
		/// Wakes or enables the scripts of a subtree that became active, or disables those of one that became inactive.
		/// </summary>
		internal static void PropagateActivity(GameObject go, bool wasActive)
		{
			if (!go.IsLive) { return; }
			bool nowActive = go.activeInHierarchy;
			if (nowActive) {
				foreach (Component c in go._components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb._destroyed) { continue; }
					if (!mb._awoken) {
						Awaken(mb);
					} else if (mb.enabled) {
						CallMessage(mb, "OnEnable", null, false);
					}
				}
			} else {
				foreach (Component c in go._components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || !mb._awoken || mb._destroyed) { continue; }
					if (mb.enabled) { CallMessage(mb, "OnDisable", null, false); }
					StopCoroutines(mb);
				}
			}
			foreach (Transform child in go.transform) {
				if (child.gameObject.activeSelf) { PropagateActivity(child.gameObject, wasActive); }
			}
		}

		static void RunInvokes()
		{
			List<PendingInvoke> due = _invokes.FindAll(i => i.time <= Time.time + 1e-5f);
			due.Sort((a, b) => a.time != b.time ? a.time.CompareTo(b.time) : a.order.CompareTo(b.order));
			foreach (PendingInvoke inv in due) {
				if (!_invokes.Remove(inv)) { continue; }
				if (inv.target._destroyed) { continue; }
				MethodInfo m = FindMethod(inv.target.GetType(), inv.method);
				if (m == null) {
					Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
					continue;
				}
				CallMessage(inv.target, inv.method, null, false);
			}
		}

		internal static void Resume(Coroutine co)
		{
			bool more;
			try {
				more = co.routine.MoveNext();
			} catch (Exception e) {
				Report(e);
				more = false;
			}
			_coroutines.Remove(co);
			if (!more) {
				return;
			}
			// Every yield waits exactly one frame here, whatever the yielded value, while in Unity
			// a WaitForSeconds waits its time and a yielded IEnumerator runs as a nested
			// coroutine.
			co.resumeFrame = Time.frameCount + 1;
			_coroutines.Add(co);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in _coroutines.ToArray()) {
				if (!_coroutines.Contains(co)) { continue; }
				if (co.owner._destroyed || !co.owner._gameObject.activeInHierarchy) { _coroutines.Remove(co); continue; }
				if (Time.frameCount < co.resumeFrame) { continue; }
				Resume(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			_coroutines.RemoveAll(c => ReferenceEquals(c.owner, mb));
		}

		static void ProcessDestroys()
		{
			while (_pendingDestroys.Count > 0) {
				Object[] batch = _pendingDestroys.ToArray();
				_pendingDestroys.Clear();
				foreach (Object obj in batch) { DestroyNow(obj); }
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed) { return; }
			GameObject go = obj as GameObject;
			if ((object)go != null) {
				bool active = go.IsLive && go.activeInHierarchy;
				DestroyTree(go, active);
				go.transform.DetachFromParent();
				return;
			}
			Component c = (Component)obj;
			DestroyComponent(c, c._gameObject.IsLive && c._gameObject.activeInHierarchy);
			c._gameObject._components.Remove(c);
		}

		static void DestroyTree(GameObject go, bool active)
		{
			foreach (Transform child in go.transform) {
				DestroyTree(child.gameObject, active && child.gameObject.activeSelf);
			}
			foreach (Component c in go._components.ToArray()) {
				DestroyComponent(c, active);
			}
			go._destroyed = true;
			_objects.Remove(go);
		}

		static void DestroyComponent(Component c, bool active)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null && mb._awoken && !mb._destroyed) {
				if (active && mb.enabled) { CallMessage(mb, "OnDisable", null, false); }
				CallMessage(mb, "OnDestroy", null, false);
				StopCoroutines(mb);
				_invokes.RemoveAll(i => ReferenceEquals(i.target, mb));
			}
			c._destroyed = true;
		}
	}
}
