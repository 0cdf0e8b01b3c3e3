// Stand-in for the game engine (UnityEngine): the host side of the engine. It keeps the scene's
// objects, sends the messages (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable,
// OnDestroy), runs coroutines and the frame loop, loads scenes through a builder the start
// registers, clones objects for Instantiate and destroys them. The start and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 1f / 60f;

		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<KeyValuePair<Object, float>> _toDestroy = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		private static List<MonoBehaviour> _deferred;
		private static readonly List<KeyValuePair<string, bool>> _pendingLevels = new List<KeyValuePair<string, bool>>();

		internal static readonly CoroutineRunner Coroutines = new CoroutineRunner();

		// Builds the named scene's objects; set by the start. Throws for an unknown name.
		public static Action<string> SceneBuilder;
		// Every line the engine and the game log, in order.
		public static readonly List<string> Log = new List<string>();
		public static bool Quitting;
		public static bool Echo = true;

		public static void Write(string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		// Forgets every object and all time and input; for a fresh start (tests).
		public static void Reset()
		{
			foreach (GameObject go in _objects.ToArray())
			{
				go._destroyed = true;
				foreach (Component c in go._components) c._destroyed = true;
			}
			_objects.Clear();
			_toDestroy.Clear();
			Coroutines.Clear();
			_deferred = null;
			_pendingLevels.Clear();
			Log.Clear();
			Quitting = false;
			Time.Reset();
			Input.Clear();
			Application.loadedLevelName = string.Empty;
		}

		// A prefab: an object outside the scene that only Instantiate copies.
		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			MarkAsset(go);
			return go;
		}

		internal static void MarkAsset(GameObject go)
		{
			go._isAsset = true;
			_objects.Remove(go);
			foreach (Transform child in go.transform._children) MarkAsset(child.gameObject);
		}

		internal static void Register(GameObject go) { _objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects() { return _objects.ToArray(); }

		internal static Object[] FindObjects(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in _objects)
			{
				if (go._destroyed || !go._active) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go._components) if (!c._destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (_methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (candidate.Name == name && !candidate.IsGenericMethodDefinition && candidate.GetParameters().Length <= 1)
					{
						m = candidate;
						break;
					}
				}
			}
			_methods[key] = m;
			return m;
		}

		// Calls a method by name with no argument or one; a method returning IEnumerator runs as a coroutine.
		internal static bool Invoke(Component c, string name, object arg, bool asCoroutine)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { arg };
			object result;
			try
			{
				result = m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator && c is MonoBehaviour && asCoroutine) Coroutines.Start((MonoBehaviour)c, (IEnumerator)result, null);
			return true;
		}

		private static bool Live(Component c)
		{
			GameObject go = c._gameObject;
			return !c._destroyed && go != null && !go._destroyed && !go._isAsset && go._active && (!(c is Behaviour) || ((Behaviour)c)._enabled);
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c._gameObject._isAsset || !c._gameObject._active) return;
			if (_deferred != null) _deferred.Add(mb);
			else Wake(mb);
		}

		private static void Wake(MonoBehaviour mb)
		{
			if (mb._destroyed || mb._gameObject._isAsset || !mb._gameObject._active) return;
			if (!mb._awoken)
			{
				mb._awoken = true;
				Invoke(mb, "Awake", null, false);
			}
			if (Live(mb) && !mb._enabledMessageSent)
			{
				mb._enabledMessageSent = true;
				Invoke(mb, "OnEnable", null, false);
			}
		}

		private static void Sleep(MonoBehaviour mb)
		{
			if (!mb._enabledMessageSent) return;
			mb._enabledMessageSent = false;
			Invoke(mb, "OnDisable", null, false);
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (go._isAsset) return;
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb._destroyed) continue;
				if (go._active)
				{
					if (_deferred != null) _deferred.Add(mb);
					else Wake(mb);
				}
				else
				{
					Coroutines.Stop(mb, null);
					Sleep(mb);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb._gameObject._isAsset || !mb._gameObject._active) return;
			if (mb._enabled) Wake(mb);
			else Sleep(mb);
		}

		// ---- destroying ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			_toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform._children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go._components.ToArray()) DestroyComponent(c);
				if (go.transform.parent != null) go.transform.parent._children.Remove(go.transform);
				go._destroyed = true;
				_objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			// Destroying a Transform takes its whole object here, whereas Unity refuses to destroy
			// a Transform and leaves the object in place.
			if (comp is Transform) DestroyNow(comp.gameObject);
			else if (comp != null)
			{
				DestroyComponent(comp);
				comp._gameObject._components.Remove(comp);
			}
			else obj._destroyed = true;
		}

		private static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Coroutines.Stop(mb, null);
				Sleep(mb);
				if (mb._awoken) Invoke(mb, "OnDestroy", null, false);
			}
			c._destroyed = true;
		}

		// ---- cloning ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			List<MonoBehaviour> created = new List<MonoBehaviour>();
			List<MonoBehaviour> outer = _deferred;
			_deferred = created;
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			_deferred = outer;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				MonoBehaviour mb = pair.Value as MonoBehaviour;
				if (mb == null) continue;
				if (outer != null) outer.Add(mb);
				else Wake(mb);
			}
			return map[original];
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy._active = source._active;
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source._components)
			{
				if (c is Transform || c._destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n._gameObject = copy;
				copy._components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform._children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				// Private fields are copied here as well, with references into the cloned tree
				// remapped. Unity's Instantiate copies only serialized fields and leaves the other
				// fields at their initializer values.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "_awoken" || f.Name == "_started" || f.Name == "_enabledMessageSent") continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map, f.IsPublic));
				}
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map, bool serialized)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map, serialized), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map, serialized));
				return copy;
			}
			// A public field's serializable class (e.g. a list entry) is copied field by field, as the engine serializes it.
			Type type = value == null ? null : value.GetType();
			if (serialized && type != null && type.IsClass && type.Assembly != typeof(object).Assembly && type.IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) f.SetValue(copy, Remap(f.GetValue(value), map, f.IsPublic));
				return copy;
			}
			return value;
		}

		private class ReferenceComparer : IEqualityComparer<Object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		// ---- scenes ----

		internal static void RequestLevel(string name, bool additive)
		{
			_pendingLevels.Add(new KeyValuePair<string, bool>(name, additive));
		}

		internal static bool LevelPending { get { return _pendingLevels.Count > 0; } }

		private static void LoadPending()
		{
			while (_pendingLevels.Count > 0)
			{
				KeyValuePair<string, bool> next = _pendingLevels[0];
				_pendingLevels.RemoveAt(0);
				LoadScene(next.Key, next.Value);
			}
		}

		// Loads a scene at once: what is not kept is destroyed, then the builder makes the scene's
		// objects and they all wake together, as a loaded scene does.
		public static void LoadScene(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in _objects.ToArray())
				{
					if (!go._destroyed && go.transform.parent == null && !go._keepOnLoad) DestroyNow(go);
				}
				Time.LevelLoaded();
			}
			Write("[scene] " + (additive ? "adding " : "loading ") + name);
			List<MonoBehaviour> woken = new List<MonoBehaviour>();
			_deferred = woken;
			try
			{
				if (SceneBuilder == null) throw new InvalidOperationException("no scene builder registered");
				SceneBuilder(name);
			}
			finally
			{
				_deferred = null;
			}
			if (!additive) Application.loadedLevelName = name;
			foreach (MonoBehaviour mb in woken) Wake(mb);
			DestroyDue();
		}

		// ---- the frame loop ----

		public static void Step() { Step(1); }

		public static void Step(int frames)
		{
			for (int i = 0; i < frames && !Quitting; i++) Frame();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			Step(Math.Max(1, frames));
		}

		private static void Frame()
		{
			LoadPending();
			Time.Advance(FrameTime);
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!mb._started && Live(mb))
				{
					mb._started = true;
					Invoke(mb, "Start", null, true);
				}
			}
			// FixedUpdate and one physics step run exactly once per frame here, whereas Unity runs
			// them zero or more times a frame depending on the time that has passed.
			Send("FixedUpdate");
			Physics.Simulate(Time.fixedDeltaTime);
			Coroutines.Step(CoroutineRunner.Phase.FixedUpdate);
			Input.BeginFrame();
			Send("Update");
			Coroutines.Step(CoroutineRunner.Phase.Update);
			Send("LateUpdate");
			Coroutines.Step(CoroutineRunner.Phase.EndOfFrame);
			Input.EndFrame();
			DestroyDue();
			LoadPending();
		}

		// Objects destroyed during a frame (or a scene's waking) go at its end.
		private static void DestroyDue()
		{
			foreach (KeyValuePair<Object, float> pair in _toDestroy.ToArray())
			{
				if (pair.Value <= Time.time + 1e-5f)
				{
					_toDestroy.Remove(pair);
					DestroyNow(pair.Key);
				}
			}
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in _objects.ToArray())
			{
				foreach (Component c in go._components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) list.Add(mb);
				}
			}
			return list;
		}

		private static void Send(string message)
		{
			// Only the behaviours live when the pass begins get it; one activated during it waits a frame.
			foreach (MonoBehaviour mb in Behaviours().FindAll(b => b._started && Live(b)))
			{
				if (Live(mb)) Invoke(mb, message, null, false);
			}
		}

		// Runs a message on every live component of an object (the start's taps use it).
		public static bool SendTo(GameObject go, string message)
		{
			bool received = false;
			foreach (Component c in go._components.ToArray()) if (Live(c)) received |= Invoke(c, message, null, true);
			return received;
		}
	}
}
