// Stand-in for the Unity engine's object model (UnityEngine): objects, components, transforms,
// behaviours, coroutines and Invoke. A plain stand-in that lets the scripts run; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int nextId;
		readonly int id = ++nextId;
		internal bool destroyed;

		public string name { get; set; }

		public int GetInstanceID() { return id; }

		/// <summary>A destroyed object is false and equals null, as in the engine.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool aLive = a, bLive = b;
			if (!aLive || !bLive) return aLive == bLive;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			return Engine.Copy(source, source.transform.position, source.transform.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			return Engine.Copy(source, position, rotation);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept, asset;
		readonly Transform trans;

		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return trans; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }
		internal bool IsAsset { get { return asset || (trans.parent != null && trans.parent.gameObject.IsAsset); } }
		internal bool Live { get { return !destroyed && !IsAsset && activeInHierarchy; } }

		/// <summary>Activating wakes the components that have not had their Awake yet.</summary>
		public void SetActive(bool value) {
			active = value;
			if (value && Live) Engine.Wake(Engine.Hierarchy(this).SelectMany(g => g.components));
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds what RequireComponent names first, as the engine does.</summary>
		public Component AddComponent(Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.type) == null) AddComponent(req.type);
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			Engine.Added(c);
			return c;
		}

		internal Component Attach(Component c) { c.go = this; components.Add(c); return c; }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : Component {
			return Engine.Hierarchy(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed).ToArray();
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// <summary>Calls the method on every behaviour of the object; one that returns IEnumerator runs as a coroutine.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed) Engine.Call(b, methodName, value, true);
		}

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.Live && g.name == name); }
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public new string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }

		/// <summary>What the text dump shows of this component, or null.</summary>
		internal virtual string Shows() { return null; }
	}

	public class Behaviour : Component {
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal float resumeAt;
		internal int resumeFrame;
	}

	public class YieldInstruction {}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) {
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, null, false), methodName);
		}

		public void StopCoroutine(string methodName) {
			Engine.coroutines.RemoveAll(c => c.owner == (object)this && c.methodName == methodName);
		}

		/// <summary>Calls the method by name after the given seconds of game time.</summary>
		public void Invoke(string methodName, float time) {
			IEnumerator Later() { yield return new WaitForSeconds(time); Engine.Call(this, methodName, null, false); }
			Engine.StartCoroutine(this, Later(), null);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		Vector3 local;
		float angle;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition { get { return local; } set { local = value; } }

		/// <summary>World position: the parent's plus the local one.</summary>
		public Vector3 position {
			// Parent rotation and scale play no part here: a child at local (1, 0) under a parent
			// turned 90° and scaled by 2 sits at (1, 0) relative to it, where Unity would place it
			// at (0, 2).
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(0, 0, angle); }
			set { angle = value.eulerAngles.z; }
		}

		/// <summary>The setter keeps the world position.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		/// <summary>
		/// This looks only at direct children whose name matches exactly; Unity's Transform.Find
		/// also accepts a path such as "a/b".
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

		/// <summary>Moves along the object's own axes: its z rotation applies, its scale does not.</summary>
		public void Translate(float x, float y, float z) {
			double rad = angle * Math.PI / 180;
			float cos = (float)Math.Cos(rad), sin = (float)Math.Sin(rad);
			local = local + new Vector3(x * cos - y * sin, x * sin + y * cos, z);
		}

		public void Translate(Vector3 translation) { Translate(translation.x, translation.y, translation.z); }

		/// <summary>
		/// Only the z angle is kept, and the x and y angles are dropped; Unity rotates about all
		/// three axes.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { angle += zAngle; }
	}
}
