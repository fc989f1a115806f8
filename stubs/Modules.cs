// Stand-in for the Unity engine's modules (UnityEngine): physics, rendering, sound, input, scenes,
// the page, GUI and WWW, as plain text output. A plain stand-in that lets the scripts run; not
// Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute {}
	[AttributeUsage(AttributeTargets.All)] public sealed class NotRenamedAttribute : Attribute {}
	[AttributeUsage(AttributeTargets.All)] public sealed class NotConvertedAttribute : Attribute {}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Texture2D : Object {}
	public class Sprite : Object {}
	public class AudioClip : Object {}
	public class Collision {}

	public enum KeyCode {
		None, Space, Return, Escape, LeftShift, RightShift, UpArrow, DownArrow, LeftArrow, RightArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Mouse0, Mouse1
	}

	public enum CursorMode { Auto, ForceSoftware }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public static class Time {
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Both give the engine's fixed step here, so every frame lasts exactly the same game time.
		/// In Unity, deltaTime is the measured length of the last frame and differs from
		/// fixedDeltaTime.
		/// </summary>
		public static float deltaTime { get { return Engine.Step; } }
		public static float fixedDeltaTime { get { return Engine.Step; } }
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random(value); } }
		/// <summary>Excludes max.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>Includes both ends.</summary>
		public static float Range(float min, float max) { return min + (max - min) * (rng.Next(0, (1 << 24) + 1) / (float)(1 << 24)); }
	}

	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		internal static void Set(KeyCode key, bool isHeld) {
			if (isHeld && held.Add(key)) down.Add(key);
			if (!isHeld) held.Remove(key);
		}
		internal static void EndFrame() { down.Clear(); }
		internal static void Clear() { held.Clear(); down.Clear(); mousePosition = Vector3.zero; }
	}

	public static class Debug {
		public static void Log(object message) { Engine.Print("log: " + message); }
		/// <summary>Pauses the editor; there is none here.</summary>
		public static void Break() {}
	}

	public static class Gizmos {
		public static void DrawLine(Vector3 from, Vector3 to) {}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void LoadLevel(string name) {
			int index = Engine.SceneIndex(name);
			if (index < 0) Debug.Log("Level '" + name + "' couldn't be loaded: it is not laid out");
			else Engine.RequestLoad(index);
		}

		/// <summary>The script that the page would run.</summary>
		public static void ExternalEval(string script) { Engine.Print("page: " + script); }

		/// <summary>
		/// The call is only written out, not sent to a page. Strings come JSON-quoted and other
		/// values in invariant culture, so ExternalCall("f", "a", 1.5) prints page: f("a",1.5).
		/// </summary>
		public static void ExternalCall(string functionName, params object[] args) {
			Engine.Print("page: " + functionName + "(" + string.Join(",", args.Select(a => a is string s ? System.Text.Json.JsonSerializer.Serialize(s) : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))) + ")");
		}

		public static void Quit() { Engine.QuitRequested = true; Engine.Print("quit"); }
	}

	public static class Screen {
		/// <summary>
		/// Fixed sizes here, whatever the window; Unity reports the real size of the player's
		/// screen or window.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		static bool shown = true;
		public static bool showCursor { get { return shown; } set { shown = value; Engine.Print("cursor: " + (value ? "shown" : "hidden")); } }
	}

	public static class Cursor {
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) {
			Engine.Print("cursor: " + (texture == null ? "system" : texture.name));
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1, drag;

		public void AddForce(float x, float y, float z) { velocity = velocity + new Vector3(x, y, z) * (Time.fixedDeltaTime / mass); }
		public void WakeUp() {}

		/// <summary>Drag damps the velocity, then the velocity moves the object.</summary>
		internal void Step() {
			velocity = velocity * Mathf.Clamp01(1 - drag * Time.fixedDeltaTime);
			transform.position = transform.position + velocity * Time.fixedDeltaTime;
		}
	}

	public class Collider : Behaviour {
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>The pointer's ray looks along z, so it hits where the box lies under it.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, bounds.min.z) };
			return enabled && bounds.Contains2D(ray.origin);
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		/// <summary>
		/// Rotation is ignored, so the box stays axis-aligned at any z angle, while Unity's bounds
		/// grow to enclose the turned box.
		/// </summary>
		public override Bounds bounds {
			get {
				Vector3 scale = transform.localScale;
				Vector3 abs = new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z));
				return new Bounds(transform.position + Vector3.Scale(center, scale), Vector3.Scale(size, abs));
			}
		}
	}

	/// <summary>Draws its object: a box of size times localScale, in a colour.</summary>
	public class Renderer : Behaviour {
		public Vector3 size = new Vector3(1, 1, 0);
		public Color color = Color.white;
		public Bounds bounds {
			get {
				Vector3 scale = transform.localScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)));
			}
		}
		internal override string Shows() { return "alpha=" + color.a.ToString("0.##"); }
	}

	public class MeshRenderer : Renderer {}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		internal override string Shows() { return (sprite == null ? "" : "sprite=" + sprite.name + " ") + base.Shows(); }
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
		internal override string Shows() { return "text=\"" + text + "\" alpha=" + color.a.ToString("0.##"); }
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Color color = Color.white;
		internal override string Shows() { return "inset=" + pixelInset; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Does nothing here; in Unity it advances the particles by the given time.
		/// </summary>
		public void Simulate(float t) {}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		/// <summary>The first live camera tagged MainCamera.</summary>
		public static Camera main {
			get { return Engine.objects.Where(g => g.Live && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 origin = ScreenToWorldPoint(p);
			origin.z = transform.position.z;
			return new Ray(origin, Vector3.forward);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	/// <summary>The sound device: one line for each sound started, with its effective volume.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, isPlaying;

		public void Play() { isPlaying = true; Started(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { Started(oneShot); }

		void Started(AudioClip played) {
			Engine.Print("sound: " + name + " plays " + (played == null ? "nothing" : played.name) + " at volume " + (volume * AudioListener.volume).ToString("0.##"));
		}
	}

	public class GUIStyle {
		public TextAnchor alignment;
	}

	public class GUISkin {
		public GUIStyle box = new GUIStyle();
	}

	/// <summary>Records what OnGUI draws this frame, for the text dump.</summary>
	public static class GUI {
		internal static readonly List<string> drawn = new List<string>();
		public static GUISkin skin = new GUISkin();
		public static void Label(Rect position, string text) { drawn.Add("label " + position + " \"" + text + "\""); }
		public static void Box(Rect position, string text) { drawn.Add("box " + position + " \"" + text + "\""); }
		/// <summary>
		/// Returns the position unchanged, since no input scrolls the view here; Unity returns the
		/// position as the user has scrolled it.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() {}
	}

	/// <summary>A real HTTP GET through HttpClient, which honours http_proxy; it blocks until the reply is in.</summary>
	public sealed class WWW : YieldInstruction {
		static HttpClient client;
		public readonly string url;
		public string text { get; private set; } = "";
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url) {
			this.url = url;
			try {
				if (client == null) client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
				HttpResponseMessage reply = client.GetAsync(url).GetAwaiter().GetResult();
				text = reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s); }
	}
}
