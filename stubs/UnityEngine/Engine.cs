// Stand-in for the Unity engine: the player loop (life cycle messages, coroutines, destruction) and
// the copying of objects. `Engine` is the host's handle on it; it is not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each Step advances time by exactly this amount times Time.timeScale, unlike Unity, where
		/// deltaTime follows the measured length of each frame.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		// Objects made while Building is set stay out of the scene (prefabs, or a scene not loaded yet).
		public static bool Building;
		public static bool QuitRequested;
		// Exceptions thrown by scripts: logged and kept, and the game goes on, as in the engine.
		public static readonly List<Exception> Errors = new List<Exception>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), Action<object, object>> messages = new Dictionary<(Type, string), Action<object, object>>();

		public static void Reset(int seed = 0)
		{
			foreach (GameObject go in objects) go.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			Errors.Clear();
			Building = false;
			QuitRequested = false;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Random.generator = new System.Random(seed);
			Input.Reset();
			Physics2D.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
		}

		// Brings roots built outside the scene into it, as a scene load does: Awake and OnEnable now,
		// Start before the first Update.
		public static void Load(params GameObject[] roots)
		{
			foreach (GameObject root in roots) SetAsset(root, false);
			foreach (GameObject root in roots) Activate(root);
		}

		// Runs one frame.
		public static void Step()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;

			for (int i = 0; i < components.Count; i++) {
				if (components[i] is MonoBehaviour mb && !mb.started && mb.awoken && Runs(mb)) {
					mb.started = true;
					Call(mb, "Start", null);
				}
			}

			// Physics advances here once per frame, by the frame's deltaTime, and no FixedUpdate
			// is sent. Unity steps physics in fixed increments, zero or more times per frame, and
			// sends FixedUpdate before each one.
			Physics2D.Simulate(Time.deltaTime);

			// Only Update is sent each frame, so LateUpdate, which Unity sends after Update, never
			// reaches scripts here.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && mb.started && Runs(mb)) Call(mb, "Update", null);

			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				GameObject go = co.owner.gameObject;
				if (co.owner.destroyed || !go.activeInHierarchy) co.done = true;
				else if (Time.frameCount > co.lastFrame && Time.time >= co.resumeTime) co.Step();
			}
			coroutines.RemoveAll(co => co.done);

			foreach (Component c in components.ToArray())
				if (c is Animator a && Runs(a)) a.Advance(Time.deltaTime);

			for (int i = 0; i < destroyQueue.Count; i++) {
				if (destroyQueue[i].Value <= Time.time) {
					DestroyNow(destroyQueue[i].Key);
					destroyQueue.RemoveAt(i--);
				}
			}
			objects.RemoveAll(go => go.destroyed);
			components.RemoveAll(c => c.destroyed);
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		// Sends a message to every script in the scene, as the engine does for OnApplicationPause.
		public static void SendToAll(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && Runs(mb)) Call(mb, methodName, value);
		}

		// A click on an object: its enabled scripts get OnMouseDown, then OnMouseUp.
		public static void Click(GameObject go)
		{
			Send(go, "OnMouseDown", null, true);
			Send(go, "OnMouseUp", null, true);
		}

		internal static bool Runs(Behaviour b)
		{
			return !b.destroyed && b.enabledField && b.gameObject.IsLive && b.gameObject.activeInHierarchy;
		}

		internal static void Send(GameObject go, string methodName, object value, bool enabledOnly)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && (!enabledOnly || mb.enabledField)) Call(mb, methodName, value);
		}

		internal static void Call(Component target, string methodName, object value)
		{
			Type type = target.GetType();
			if (!messages.TryGetValue((type, methodName), out Action<object, object> call)) {
				call = MakeCall(type, methodName);
				messages[(type, methodName)] = call;
			}
			if (call != null) Invoke(() => call(target, value));
		}

		static Action<object, object> MakeCall(Type type, string methodName)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name != methodName || ps.Length > 1) continue;
					ParameterExpression target = Expression.Parameter(typeof(object)), value = Expression.Parameter(typeof(object));
					Expression[] args = ps.Length == 0 ? new Expression[0] : new Expression[] { Expression.Convert(value, ps[0].ParameterType) };
					Expression body = Expression.Call(Expression.Convert(target, type), m, args);
					return Expression.Lambda<Action<object, object>>(body, target, value).Compile();
				}
			}
			return null;
		}

		internal static bool Invoke(Action action)
		{
			try {
				action();
				return true;
			} catch (Exception e) {
				Errors.Add(e);
				Console.Error.WriteLine(e);
				return false;
			}
		}

		internal static void Collect(GameObject go, List<GameObject> list, bool activeOnly)
		{
			if (activeOnly && !go.activeInHierarchy) return;
			list.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, list, activeOnly);
		}

		static void SetAsset(GameObject root, bool value)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(root, all, false);
			foreach (GameObject go in all) go.isAsset = value;
		}

		// Awake for what has not woken yet, and OnEnable for what has become enabled.
		internal static void Activate(GameObject root)
		{
			if (!root.IsLive) return;
			List<GameObject> list = new List<GameObject>();
			Collect(root, list, true);
			foreach (GameObject go in list) {
				foreach (Component c in go.components.ToArray()) {
					if (c.destroyed || !go.activeInHierarchy) continue;
					if (!c.awoken) {
						c.awoken = true;
						if (c is MonoBehaviour) Call(c, "Awake", null);
					}
					if (c is Behaviour b) Refresh(b);
				}
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b) Refresh(b);
		}

		internal static void Refresh(Behaviour b)
		{
			bool wanted = b.awoken && Runs(b);
			if (wanted == b.enabledState) return;
			b.enabledState = wanted;
			if (b is MonoBehaviour) Call(b, wanted ? "OnEnable" : "OnDisable", null);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + Mathf.Max(0f, delay)));
		}

		/// <summary>
		/// Scripts get OnDisable here but never OnDestroy, whereas Unity sends OnDestroy to each
		/// script it destroys.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject root) {
				List<GameObject> all = new List<GameObject>();
				Collect(root, all, false);
				foreach (GameObject go in all) {
					foreach (Component c in go.components) {
						if (c is Behaviour b && b.enabledState) {
							b.enabledState = false;
							if (b is MonoBehaviour) Call(b, "OnDisable", null);
						}
					}
				}
				foreach (GameObject go in all) {
					go.destroyed = true;
					foreach (Component c in go.components) c.destroyed = true;
				}
				root.transform.Detach();
			} else if (obj is Component c) {
				if (c is Behaviour b && b.enabledState) {
					b.enabledState = false;
					if (b is MonoBehaviour) Call(b, "OnDisable", null);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else {
				obj.destroyed = true;
			}
		}

		// Instantiate: copies the hierarchy and each component's serialized fields, then points the
		// copies' references inside the hierarchy at the copies.
		internal static T Copy<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = Clone.SourceOf(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool building = Building;
			Building = true;
			GameObject copy = CopyTree(source, map);
			Building = building;
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform)) Clone.Remap(c, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			SetAsset(copy, Building);
			Activate(copy);
			return original is GameObject ? (T)(Object)copy : (T)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			go.layer = source.layer;
			go.tag = source.tag;
			go.activeField = source.activeField;
			go.transform.localPositionField = source.transform.localPositionField;
			go.transform.localRotationField = source.transform.localRotationField;
			go.transform.localScaleField = source.transform.localScaleField;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				Clone.CopyFields(c, n);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, map).transform.AttachTo(go.transform);
			return go;
		}
	}

	// What the engine's serializer does: which fields it keeps, their defaults, copies and references.
	static class Clone
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static GameObject SourceOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		static FieldInfo[] Serialized(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
				}
			}
			fields = list.ToArray();
			fieldCache[type] = fields;
			return fields;
		}

		static bool IsSerializableStruct(Type t) { return t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.IsDefined(typeof(SerializableAttribute), false); }

		// Strings start empty and arrays and lists start with no elements, never null.
		internal static void ApplySerializerDefaults(object target)
		{
			foreach (FieldInfo f in Serialized(target.GetType())) {
				object value = f.GetValue(target);
				if (f.FieldType == typeof(string) && value == null) f.SetValue(target, "");
				else if (f.FieldType.IsArray && value == null) f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (typeof(IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsArray && value == null && !f.FieldType.IsAbstract) f.SetValue(target, Activator.CreateInstance(f.FieldType));
				else if (IsSerializableStruct(f.FieldType)) {
					ApplySerializerDefaults(value);
					f.SetValue(target, value);
				}
			}
		}

		internal static void CopyFields(object from, object to)
		{
			foreach (FieldInfo f in Serialized(from.GetType())) {
				object value = f.GetValue(from);
				// Arrays and generic lists are copied one level deep. A field that holds a
				// [Serializable] class still points at the same instance in the copy, while
				// Unity's Instantiate gives the copy its own instance.
				if (value is Array a) value = a.Clone();
				else if (value is IList && value.GetType().IsGenericType) value = Activator.CreateInstance(value.GetType(), value);
				f.SetValue(to, value);
			}
		}

		internal static void Remap(object target, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Serialized(target.GetType())) f.SetValue(target, RemapValue(f.GetValue(target), map));
		}

		static object RemapValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is IList list && (value is Array || value.GetType().IsGenericType)) {
				for (int i = 0; i < list.Count; i++) list[i] = RemapValue(list[i], map);
				return value;
			}
			if (value != null && IsSerializableStruct(value.GetType())) Remap(value, map);
			return value;
		}
	}
}
