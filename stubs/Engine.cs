// Stand-in for the Unity engine's player loop: what the engine does around the scripts, driven by
// the host (the example or a test). A plain stand-in that lets the scripts run; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>Where every line of output goes: logs, the page's part, sounds, the cursor and the dump.</summary>
		public static TextWriter Out = Console.Out;
		public const float Step = 0.02f;
		public static bool QuitRequested;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly HashSet<Collider> hovered = new HashSet<Collider>();
		static HashSet<string> touching = new HashSet<string>();
		static List<Component> pendingAwake;
		static int? pendingLevel;

		public static void Print(string line) { Out.WriteLine(line); }

		/// <summary>Registers a scene's layout; scenes take indexes in the order they are added.</summary>
		public static void AddScene(string name, Action layout) { scenes.Add(new KeyValuePair<string, Action>(name, layout)); }

		public static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		/// <summary>Makes an object an asset (a prefab): it takes no part in the frame loop and survives loads.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name) { asset = true }; }

		/// <summary>Ends every object and state, so that a new run starts clean.</summary>
		public static void Reset() {
			foreach (GameObject g in objects.ToList()) DestroyNow(g);
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); hovered.Clear(); touching.Clear();
			scenes.Clear(); pendingLevel = null; QuitRequested = false;
			Time.time = 0; Time.frameCount = 0; Input.Clear();
			AudioListener.volume = 1; Application.loadedLevel = -1; Application.loadedLevelName = null;
		}

		/// <summary>Loads a scene at once, as the engine does for its first scene: no OnLevelWasLoaded.</summary>
		public static void Start(string sceneName) { Load(SceneIndex(sceneName), false); }

		internal static void RequestLoad(int index) {
			if (index < 0 || index >= scenes.Count) { Debug.Log("Level " + index + " couldn't be loaded: it is not laid out"); return; }
			pendingLevel = index;
		}

		static void Load(int index, bool notify) {
			pendingLevel = null;
			foreach (GameObject g in objects.ToList()) if (!g.IsAsset && !g.transform.root.gameObject.kept) DestroyNow(g);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			pendingAwake = new List<Component>();
			scenes[index].Value();
			List<Component> laidOut = pendingAwake;
			pendingAwake = null;
			Wake(laidOut);
			if (notify) foreach (MonoBehaviour b in Behaviours(false)) Call(b, "OnLevelWasLoaded", index, true);
			FlushDestroys();
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds) {
			for (int i = 0, n = (int)Math.Round(seconds / Step); i < n && !QuitRequested; i++) Frame();
		}

		/// <summary>One frame, in the engine's order.</summary>
		public static void Frame() {
			Time.time += Step;
			Time.frameCount++;
			foreach (MonoBehaviour b in Behaviours(false)) if (!b.started) { b.started = true; Call(b, "Start", null, true); }
			Broadcast("FixedUpdate");
			Physics();
			Pointer();
			Broadcast("Update");
			foreach (Coroutine c in coroutines.ToList()) {
				if (!coroutines.Contains(c)) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (Time.frameCount >= c.resumeFrame && Time.time >= c.resumeAt - 0.0001f) Advance(c);
			}
			GUI.drawn.Clear();
			Broadcast("OnGUI");
			FlushDestroys();
			Input.EndFrame();
			if (pendingLevel.HasValue) Load(pendingLevel.Value, true);
		}

		static void Broadcast(string message) {
			foreach (MonoBehaviour b in Behaviours(true)) if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, message, null, true);
		}

		/// <summary>Live behaviours in object order; started ones only when asked.</summary>
		static List<MonoBehaviour> Behaviours(bool started) {
			return objects.Where(g => g.Live).SelectMany(g => g.components).OfType<MonoBehaviour>()
				.Where(b => !b.destroyed && b.awoken && (!started || b.started)).ToList();
		}

		static IEnumerable<T> LiveComponents<T>() where T : Component {
			return objects.Where(g => g.Live).SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed).ToList();
		}

		internal static IEnumerable<GameObject> Hierarchy(GameObject root) {
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject g in Hierarchy(child.gameObject)) yield return g;
		}

		/// <summary>Calls a method by name, public or private, with no argument or the one given.</summary>
		internal static object Call(MonoBehaviour target, string name, object arg, bool runCoroutine) {
			Type type = target.GetType();
			string key = type.FullName + "." + name + (arg == null ? "" : "/1");
			if (!methods.TryGetValue(key, out MethodInfo method)) {
				method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1)
					.OrderBy(m => m.GetParameters().Length == (arg == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
				methods[key] = method;
			}
			if (method == null) return null;
			ParameterInfo[] ps = method.GetParameters();
			try {
				object[] args = ps.Length == 0 ? null : new[] { arg is IConvertible ? Convert.ChangeType(arg, ps[0].ParameterType) : arg };
				object result = method.Invoke(target, args);
				if (runCoroutine && result is IEnumerator routine) StartCoroutine(target, routine, name);
				return result;
			} catch (Exception e) {
				Debug.Log("Exception in " + type.Name + "." + name + ": " + (e.InnerException ?? e));
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
			if (routine == null) return c;
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c) {
			bool more;
			try { more = c.routine.MoveNext(); } catch (Exception e) { Debug.Log("Exception in coroutine: " + e); more = false; }
			if (!more) { coroutines.Remove(c); return; }
			c.resumeFrame = Time.frameCount + 1;
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		/// <summary>Awake for each component whose object is live, once.</summary>
		internal static void Wake(IEnumerable<Component> components) {
			foreach (Component c in components.ToList()) {
				if (c.awoken || c.destroyed || !c.gameObject.Live) continue;
				c.awoken = true;
				if (c is MonoBehaviour b) Call(b, "Awake", null, true);
			}
		}

		internal static void Added(Component c) {
			AddedAll(new[] { c });
		}

		/// <summary>
		/// Copies a hierarchy: each component is made anew and takes the original's public and
		/// [SerializeField] field values; references inside the hierarchy point at the copies.
		/// </summary>
		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyObject(original, null, map);
			root.name = original.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			AddedAll(Hierarchy(root).SelectMany(g => g.components));
			return root;
		}

		static void AddedAll(IEnumerable<Component> components) {
			if (pendingAwake != null) pendingAwake.AddRange(components);
			else Wake(components);
		}

		static GameObject CopyObject(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components)
				if (!(c is Transform) && !c.destroyed) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in original.transform.children) CopyObject(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly) f.SetValue(to, MapValue(f.GetValue(from), map));
		}

		static object MapValue(object value, Dictionary<Object, Object> map) {
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is IList list && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(MapValue(item, map));
				return copy;
			}
			return value;
		}

		static void FlushDestroys() {
			List<Object> queue = destroyQueue.ToList();
			destroyQueue.Clear();
			foreach (Object o in queue) {
				if (o is GameObject g) DestroyNow(g);
				else if (o is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); coroutines.RemoveAll(r => r.owner == (object)c); }
			}
		}

		static void DestroyNow(GameObject g) {
			foreach (GameObject part in Hierarchy(g).ToList()) {
				part.destroyed = true;
				foreach (Component c in part.components) c.destroyed = true;
				objects.Remove(part);
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			coroutines.RemoveAll(c => c.owner.destroyed);
		}

		/// <summary>Moves each rigidbody, then sends OnTriggerEnter to both objects of each new trigger overlap.</summary>
		static void Physics() {
			foreach (Rigidbody body in LiveComponents<Rigidbody>()) body.Step();
			List<Collider> colliders = LiveComponents<Collider>().Where(c => c.enabled).ToList();
			HashSet<string> now = new HashSet<string>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !a.bounds.Overlaps2D(b.bounds)) continue;
					string key = a.GetInstanceID() + ":" + b.GetInstanceID();
					now.Add(key);
					if (touching.Contains(key)) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
			touching = now;
		}

		/// <summary>OnMouseEnter and OnMouseExit for the colliders that come under and leave the pointer.</summary>
		static void Pointer() {
			Camera camera = Camera.main;
			if (camera == null) return;
			Vector3 point = camera.ScreenToWorldPoint(Input.mousePosition);
			foreach (Collider c in LiveComponents<Collider>()) {
				bool over = c.enabled && c.bounds.Contains2D(point);
				if (over && hovered.Add(c)) c.gameObject.SendMessage("OnMouseEnter");
				else if (!over && hovered.Remove(c)) c.gameObject.SendMessage("OnMouseExit");
			}
			hovered.RemoveWhere(c => !c);
		}

		/// <summary>The screen as text: each active object that shows something, with its scale and z angle when
		/// not 1,1,1 and 0, then what OnGUI drew.</summary>
		public static void Show() {
			foreach (GameObject g in objects.Where(o => o.Live)) {
				Renderer r = g.renderer;
				if (r != null && !r.enabled) continue;
				string parts = string.Join(" ", g.components.Where(c => !c.destroyed && (!(c is Behaviour b) || b.enabled)).Select(c => c.Shows()).Where(s => s != null));
				if (parts.Length == 0) continue;
				string scale = g.transform.localScale.ToString();
				string angle = (((Math.Round(g.transform.rotation.eulerAngles.z, 2) % 360) + 360) % 360).ToString("0.##");
				Print("show: " + g.name + " " + g.transform.position + " " + parts + (scale == Vector3.one.ToString() ? "" : " scale=" + scale) + (angle == "0" ? "" : " angle=" + angle));
			}
			foreach (string line in GUI.drawn) Print("show: gui " + line);
		}

		// The host's input: keys held and pressed this frame, and the pointer.
		public static void SetKey(KeyCode key, bool held) { Input.Set(key, held); }
		public static void MoveMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
	}
}
