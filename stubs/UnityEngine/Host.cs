// Host-side calls of the stand-in engine, not engine API: the frame loop, the scene's bookkeeping, prefabs, and the scene loads that scripts ask for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<Action> later = new List<Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static float fixedTime;

		/// <summary>The scene index last asked for by Application.LoadLevel or SceneManager.LoadScene, -1 for none.</summary>
		public static int askedScene = -1;
		public static bool quitAsked;

		/// <summary>Makes the root of a prefab: an asset outside the scene, copied into it by Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		/// <summary>Runs an action in the next frame, after Start, as callbacks from outside reach scripts.</summary>
		public static void Later(Action action) { later.Add(action); }

		/// <summary>Runs frames: Start, the actions passed to Later, FixedUpdate steps, Update, due Invokes, LateUpdate, then the destroys.</summary>
		public static void Frame(int count = 1, float seconds = 0.02f)
		{
			for (int n = 0; n < count; n++) {
				Time.unscaledDeltaTime = seconds;
				Time.time += Time.deltaTime;
				List<MonoBehaviour> live = Scripts();
				foreach (MonoBehaviour b in live) {
					if (!b.started && Runs(b)) { b.started = true; Send(b, "Start"); }
				}
				List<Action> now = later;
				later = new List<Action>();
				foreach (Action a in now) a();
				fixedTime += Time.deltaTime;
				Time.inFixedStep = true;
				try {
					while (fixedTime >= Time.fixedDeltaTime * 0.999f) {
						fixedTime -= Time.fixedDeltaTime;
						Call(live, "FixedUpdate");
						foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) rb.transform.position += rb.velocity * Time.fixedDeltaTime;
					}
				} finally {
					Time.inFixedStep = false;
				}
				Call(live, "Update");
				foreach (var due in invokes.FindAll(i => i.time <= Time.time)) {
					invokes.Remove(due);
					if (due.target) Send(due.target, due.method);
				}
				Call(live, "LateUpdate");
				List<Object> dead = toDestroy;
				toDestroy = new List<Object>();
				foreach (Object o in dead) DestroyNow(o);
				Input.EndFrame();
			}
		}

		/// <summary>Destroys every object of the scene at once, as loading another scene does; prefabs stay.</summary>
		public static void ClearScene()
		{
			foreach (GameObject go in objects.ToArray()) {
				if (InScene(go) && go.transform.parent == null) DestroyNow(go);
			}
			invokes.Clear();
			askedScene = -1;
		}

		/// <summary>Starts anew: no objects, prefabs or saved values, time at 0 and scale 1, no input.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			toDestroy.Clear();
			invokes.Clear();
			later.Clear();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Time.timeScale = 1;
			Time.time = 0;
			fixedTime = 0;
			askedScene = -1;
			quitAsked = false;
		}

		internal static bool InScene(GameObject go) { return !go.destroyed && !go.transform.root.gameObject.prefab; }

		internal static List<GameObject> ActiveSceneObjects()
		{
			return objects.FindAll(go => InScene(go) && go.activeInHierarchy);
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in ActiveSceneObjects()) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour b) list.Add(b);
				}
			}
			return list;
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && InScene(b.go) && b.go.activeInHierarchy; }

		static void Call(List<MonoBehaviour> live, string message)
		{
			foreach (MonoBehaviour b in live) {
				if (b.started && Runs(b)) Send(b, message);
			}
		}

		/// <summary>Calls a script's message method by name, public or not, with the value if it takes one.</summary>
		internal static void Send(Component c, string message, object value = null)
		{
			Type type = c.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo m)) {
				for (Type t = type; m == null && t != typeof(Component); t = t.BaseType) {
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (mi.Name == message && mi.GetParameters().Length <= 1) { m = mi; break; }
					}
				}
				methods[(type, message)] = m;
			}
			if (m == null) return;
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		/// <summary>Awake once, then OnEnable if enabled, for every component in an object and its children that are now active.</summary>
		internal static void Activate(GameObject go)
		{
			if (!InScene(go) || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		internal static void Wake(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (c is Behaviour b && b.enabled && !c.onEnabled && c.go.activeInHierarchy) { c.onEnabled = true; Send(c, "OnEnable"); }
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Disable(c);
			foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
		}

		internal static void Disable(Component c)
		{
			if (c.onEnabled) { c.onEnabled = false; Send(c, "OnDisable"); }
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go) {
				Deactivate(go);
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			} else if (o is Component c) {
				Disable(c);
				c.go.components.Remove(c);
			}
			o.destroyed = true;
		}

		/// <summary>Copies an object with its children and components; the copies' fields point at the copies within it, as in the engine.</summary>
		internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> copies = new List<(Component, Component)>();
			GameObject copy = CloneTree(source, null, map, copies);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (var (from, to) in copies) CopyFields(from, to, map);
			SetActiveTree(source, copy);
			Activate(copy);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> copies)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.active = false;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copies.Add((source.transform, copy.transform));
			if (parent != null) { copy.transform.parent = parent; }
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.go = copy;
				copy.components.Add(cc);
				map[c] = cc;
				copies.Add((c, cc));
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map, copies);
			return copy;
		}

		static void SetActiveTree(GameObject source, GameObject copy)
		{
			copy.active = source.active;
			for (int i = 0; i < source.transform.children.Count; i++) SetActiveTree(source.transform.children[i].gameObject, copy.transform.children[i].gameObject);
		}

		/// <summary>Copies the serialized fields (public, or marked SerializeField, and all of the engine's own) from the original component.</summary>
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			if (copy is Transform t) {
				Transform s = (Transform)source;
				if (t.parent != null) { t.localPosition = s.localPosition; t.localRotation = s.localRotation; }
				t.localScale = s.localScale;
				if (t is RectTransform rt) { rt.anchoredPosition = ((RectTransform)s).anchoredPosition; rt.sizeDelta = ((RectTransform)s).sizeDelta; }
				return;
			}
			for (Type type = copy.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField)) || type.Assembly == typeof(Host).Assembly;
					if (serialized) f.SetValue(copy, Remap(f.GetValue(source), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is Array a) {
				Array c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(Remap(a.GetValue(i), map), i);
				return c;
			}
			if (value is IList list && value.GetType().IsGenericType) {
				IList c = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in list) c.Add(Remap(e, map));
				return c;
			}
			return value;
		}
	}
}
