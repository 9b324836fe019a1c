// Stand-in for the Unity 4 engine (UnityEngine): time, input, physics queries, bodies landing on colliders and their trigger and collision messages, player prefs, resources, application, screen, logging, WWW, the Android bridge, yield instructions, attributes and enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
	public class Time {
		internal static double now, real, fixedAccumulator;
		internal static float frameDelta = 0.02f;
		internal static bool inFixed;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)real; } }

		internal static void Reset() {
			now = real = fixedAccumulator = 0;
			frameDelta = fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
			inFixed = false;
		}
	}

	public class Input {
		internal static bool mouse, mouseDown, mouseUp;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		internal static readonly List<Action> pending = new List<Action>();

		public static Vector3 mousePosition { get { return Host.pointer; } }
		/// <summary>
		/// Only button 0 is tracked in this stub, so right and middle buttons always read false,
		/// unlike Unity, which reports them.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }

		internal static void NextFrame() {
			mouseDown = mouseUp = false;
			keysDown.Clear();
			keysUp.Clear();
			buttons.Clear();
			foreach (Action a in pending) a();
			pending.Clear();
		}

		internal static void Reset() {
			NextFrame();
			pending.Clear();
			mouse = false;
			keys.Clear();
		}
	}

	public class Physics {
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		/// <summary>
		/// This stub ignores the ray's direction and distance and hits whatever object the host
		/// marks as pointed at, reporting that object's position as the hit point, unlike Unity,
		/// which casts the ray against colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity) {
			hitInfo = default(RaycastHit);
			GameObject g = Host.pointed;
			if (g == null || !g.inScene || !g.activeInHierarchy || !g.collider.enabled) return false;
			hitInfo.collider = g.collider;
			hitInfo.point = g.transform.position;
			hitInfo.distance = Vector3.Distance(ray.origin, hitInfo.point);
			return true;
		}
	}

	public class Physics2D {
		public const int DefaultRaycastLayers = -5;
		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

		static List<Collider2D> Colliders(int layerMask) {
			List<Collider2D> found = new List<Collider2D>();
			foreach (GameObject g in Host.objects) {
				if (g.destroyed || (layerMask & (1 << g.layer)) == 0 || !g.activeInHierarchy) continue;
				foreach (Component c in g.comps) if (c is Collider2D && ((Collider2D)c).enabled) found.Add((Collider2D)c);
			}
			return found;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			RaycastHit2D best = default(RaycastHit2D);
			Vector2 d = direction.normalized;
			float bestT = float.MaxValue;
			foreach (Collider2D c in Colliders(layerMask)) {
				// This stub tests only each collider's axis-aligned bounds, unlike Unity, which
				// tests the collider's actual shape; OverlapCircle and OverlapCircleAll do the
				// same.
				Bounds b = c.bounds;
				float enter = 0f, exit = distance;
				Vector2 normal = -d;
				bool missed = false;
				for (int axis = 0; axis < 2 && !missed; axis++) {
					float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? d.x : d.y;
					float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
					if (Mathf.Abs(v) < 1e-9f) {
						missed = o < lo || o > hi;
						continue;
					}
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					if (t1 > t2) {
						float s = t1;
						t1 = t2;
						t2 = s;
					}
					if (t1 > enter) {
						enter = t1;
						normal = axis == 0 ? new Vector2(v > 0 ? -1f : 1f, 0f) : new Vector2(0f, v > 0 ? -1f : 1f);
					}
					exit = Mathf.Min(exit, t2);
					missed = enter > exit;
				}
				if (missed || enter >= bestT) continue;
				bestT = enter;
				best = new RaycastHit2D { collider = c, point = origin + d * enter, normal = normal, distance = enter, fraction = float.IsInfinity(distance) ? 0f : enter / distance };
			}
			return best;
		}

		static bool Near(Collider2D c, Vector2 point, float radius) {
			Bounds b = c.bounds;
			float dx = Mathf.Max(b.min.x - point.x, 0f, point.x - b.max.x), dy = Mathf.Max(b.min.y - point.y, 0f, point.y - b.max.y);
			return dx * dx + dy * dy <= radius * radius;
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) {
			return Colliders(layerMask).Find(c => Near(c, point, radius));
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) {
			return Colliders(layerMask).FindAll(c => Near(c, point, radius)).ToArray();
		}

		static HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		static bool Apart(Bounds a, Bounds b) {
			return a.max.x < b.min.x || a.min.x > b.max.x || a.max.y < b.min.y - 1e-3f || a.min.y > b.max.y + 1e-3f;
		}

		static List<Collider2D> Others(Rigidbody2D body) {
			return Colliders(-1).FindAll(c => {
				for (Transform t = c.transform; t != null; t = t.parent) if (t == body.transform) return false;
				return true;
			});
		}

		internal static void Land(Rigidbody2D body, float fell) {
			float lift = 0f;
			List<Collider2D> others = Others(body);
			foreach (Collider2D own in body.gameObject.GetComponents<Collider2D>()) {
				Bounds b = own.bounds;
				if (!own.enabled || own.isTrigger) continue;
				foreach (Collider2D other in others) {
					Bounds o = other.bounds;
					if (!other.isTrigger && b.max.x > o.min.x && b.min.x < o.max.x && b.min.y < o.max.y && b.min.y - fell >= o.max.y - 1e-3f) lift = Mathf.Max(lift, o.max.y - b.min.y);
				}
			}
			if (lift > 0f) {
				body.transform.position += new Vector3(0f, lift, 0f);
				body.velocity = new Vector2(body.velocity.x, 0f);
			}
		}

		internal static void Contacts() {
			HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) {
				List<Collider2D> others = Others(body);
				foreach (Collider2D own in body.gameObject.GetComponents<Collider2D>()) {
					foreach (Collider2D other in others) {
						KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(own, other);
						if (!own.enabled || !other.enabled || Apart(own.bounds, other.bounds) || !now.Add(pair) || touching.Contains(pair)) continue;
						bool trigger = own.isTrigger || other.isTrigger;
						Host.Send(own.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)other : new Collision2D(other.gameObject, other), SendMessageOptions.DontRequireReceiver);
						Host.Send(other.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)own : new Collision2D(own.gameObject, own), SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			touching = now;
		}
	}

	public class PlayerPrefs {
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		/// <summary>
		/// Prefs live only in memory in this stub and Save does nothing, unlike Unity, which writes
		/// them to disk.
		/// </summary>
		public static void Save() { }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public class Resources {
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance) {
			Type type = systemTypeInstance;
			string last = path.Substring(path.LastIndexOf('/') + 1);
			Object found;
			if (type.IsAssignableFrom(typeof(TextAsset))) {
				if (cache.TryGetValue("TextAsset:" + path, out found)) return found;
				foreach (string ext in new[] { ".xml", ".txt", ".json", ".bytes" }) {
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (!File.Exists(file)) continue;
					byte[] bytes = File.ReadAllBytes(file);
					return cache["TextAsset:" + path] = new TextAsset { name = last, bytes = bytes, text = Utf8Text.Decode(bytes) };
				}
			}
			GameObject prefab;
			if (type.IsAssignableFrom(typeof(GameObject)) && Host.prefabs.TryGetValue(path, out prefab)) {
				Host.Unscene(prefab);
				return prefab;
			}
			Type kind = type == typeof(Texture) ? typeof(Texture2D) : type.IsAssignableFrom(typeof(GameObject)) ? typeof(GameObject) : type;
			if (kind == typeof(TextAsset) || kind.IsAbstract || typeof(Component).IsAssignableFrom(kind)) return null;
			if (cache.TryGetValue(kind.Name + ":" + path, out found)) return found;
			// A path with no matching asset yields a new empty object of the requested kind in
			// this stub, unlike Unity, which returns null.
			found = kind == typeof(GameObject) ? new GameObject(last, false) : (Object)Activator.CreateInstance(kind, true);
			found.name = last;
			return cache[kind.Name + ":" + path] = found;
		}
	}

	static class Utf8Text {
		internal static string Decode(byte[] bytes) {
			using (StreamReader r = new StreamReader(new MemoryStream(bytes), System.Text.Encoding.UTF8, true)) return r.ReadToEnd();
		}
	}

	public class AsyncOperation : YieldInstruction {
		/// <summary>
		/// The level load is already finished when this returns, because LoadLevelAsync loads the
		/// level before returning; Unity loads in the background and reports progress.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	public class Application {
		public static string loadedLevelName { get { return Host.levelName; } }
		public static void LoadLevel(string name) { Host.LoadLevel(name, Host.levelIndex); }
		public static void LoadLevel(int index) { Host.LoadLevel(Host.levelName, index); }
		public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return new AsyncOperation(); }
		public static AsyncOperation LoadLevelAsync(string levelName) { LoadLevel(levelName); return new AsyncOperation(); }
		public static int targetFrameRate { get; set; } = -1;
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static void Quit() { Host.quit = true; }
		/// <summary>
		/// This stub only records the URL, unlike Unity, which opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Host.openedUrl = url; }
	}

	public class Screen {
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public class SystemInfo {
		/// <summary>
		/// This stub always returns a fixed 2048, unlike Unity, which reports the device's memory
		/// in megabytes.
		/// </summary>
		public static int systemMemorySize { get { return 2048; } }
	}

	public class QualitySettings {
		public static int masterTextureLimit { get; set; }
	}

	public class Caching {
		public static int expirationDelay { get; set; } = 150 * 24 * 60 * 60;
	}

	public class Debug {
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }
		/// <summary>
		/// This stub does nothing here, unlike Unity, which pauses the editor.
		/// </summary>
		public static void Break() { }
	}

	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task task;
		byte[] data = new byte[0];
		string failure;

		public WWW(string url) {
			this.url = url;
			if (string.IsNullOrEmpty(url)) {
				failure = "No URL given";
				task = Task.CompletedTask;
				return;
			}
			string file = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url.Contains("://") ? null : url;
			if (file == null) {
				task = Fetch(url);
				return;
			}
			try {
				data = File.ReadAllBytes(file);
			} catch (Exception e) {
				failure = e.Message;
			}
			task = Task.CompletedTask;
		}

		// Each download runs on its own thread, as the engine's do, so a busy thread pool never holds it up.
		Task Fetch(string address) {
			TaskCompletionSource<bool> done = new TaskCompletionSource<bool>();
			new Thread(() => {
				try {
					using (HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Get, address))) {
						data = response.Content.ReadAsByteArrayAsync().Result;
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				} catch (Exception e) {
					failure = e.GetBaseException().Message;
				}
				done.SetResult(true);
			}) { IsBackground = true }.Start();
			return done.Task;
		}

		public string url { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }
		public string text { get { return Utf8Text.Decode(bytes); } }
		/// <summary>
		/// This stub returns a new empty texture that ignores the downloaded bytes, unlike Unity,
		/// which decodes the data as an image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(); } }
		public void Dispose() { }
	}

	public class AndroidJavaObject : IDisposable {
		internal AndroidJavaObject() { }
		public AndroidJavaObject(string className, params object[] args) { }

		/// <summary>
		/// Calls made through this stub reach no Java code: they do nothing and return a default
		/// value, or an empty object when an AndroidJavaObject is asked for, unlike Unity, which
		/// calls the Java method.
		/// </summary>
		static T Nothing<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }

		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return Nothing<T>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Nothing<T>(); }
		public T GetStatic<T>(string fieldName) { return Nothing<T>(); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator root;
		internal string method;
		internal bool done;
		internal readonly List<System.Collections.IEnumerator> stack = new List<System.Collections.IEnumerator>();
		internal object wait;
		internal int waitFrame;
		internal double waitUntil;
		internal Coroutine() { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	public class PropertyAttribute : Attribute { }

	public sealed class RangeAttribute : PropertyAttribute {
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	public sealed class TooltipAttribute : PropertyAttribute {
		public readonly string tooltip;
		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}
}

namespace UnityEngine.SocialPlatforms {
	static class NamespaceMarker { }
}
