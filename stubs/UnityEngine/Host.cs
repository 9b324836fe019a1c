// Stand-in for the Unity 4 engine (UnityEngine): the host's side of the headless engine: the frame loop, the scene's bookkeeping, serialized fields and the input the host feeds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class PrefabTable : Dictionary<string, GameObject> {
		public new GameObject this[string path] { get { return base[path]; } set { Host.Unscene(value); base[path] = value; } }
		public new void Add(string path, GameObject prefab) { Host.Unscene(prefab); base.Add(path, prefab); }
	}

	class Invocation {
		internal readonly MonoBehaviour owner;
		internal readonly string method;
		internal readonly float rate;
		internal double at;
		internal bool cancelled;

		internal Invocation(MonoBehaviour owner, string method, float time, float rate) {
			this.owner = owner;
			this.method = method;
			this.rate = rate;
			at = Time.now + time;
		}
	}

	public static class Host {
		public static float frameTime = 0.02f;
		public static Action buildScene;
		public static string levelName = "Main";
		public static bool quit;
		public static string openedUrl;
		public static readonly List<Exception> errors = new List<Exception>();
		public static readonly PrefabTable prefabs = new PrefabTable();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static Vector3 pointer;
		public static GameObject pointed;

		internal static int levelIndex;
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> callbacks = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static bool inFrame, levelPending;
		static string pendingLevel;

		public static void MouseDown() { Input.pending.Add(() => Input.mouse = Input.mouseDown = true); }
		public static void MouseUp() { Input.pending.Add(() => { Input.mouse = false; Input.mouseUp = true; }); }
		public static void KeyDown(KeyCode key) { Input.pending.Add(() => { Input.keys.Add(key); Input.keysDown.Add(key); }); }
		public static void KeyUp(KeyCode key) { Input.pending.Add(() => { Input.keys.Remove(key); Input.keysUp.Add(key); }); }
		public static void Button(string name) { Input.pending.Add(() => Input.buttons.Add(name)); }

		public static void Frames(int n) {
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Frame() {
			inFrame = true;
			try {
				Time.frameCount++;
				Time.frameDelta = frameTime * Time.timeScale;
				Time.now += Time.frameDelta;
				Time.real += frameTime;
				Input.NextFrame();
				Each(b => !b.started, b => { b.started = true; Run(b, Callback(b, "Start"), null, true); });
				Time.fixedAccumulator += Time.frameDelta;
				for (int i = 0; Time.timeScale > 0f && Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-6; i++) {
					// After 16 fixed steps in one frame the leftover time is dropped, whereas
					// Unity bounds catch-up through Time.maximumDeltaTime rather than a step
					// count.
					Time.fixedAccumulator = i < 16 ? Time.fixedAccumulator - Time.fixedDeltaTime : 0;
					Time.inFixed = true;
					Each(b => b.started, b => Run(b, Callback(b, "FixedUpdate"), null, false));
					ForObjects(g => {
						foreach (Component c in g.comps.ToArray()) {
							if (c is Rigidbody2D) ((Rigidbody2D)c).Step(Time.fixedDeltaTime);
							if (c is Rigidbody) ((Rigidbody)c).Step(Time.fixedDeltaTime);
						}
					});
					Physics2D.Contacts();
					Time.inFixed = false;
				}
				Each(b => b.started, b => Run(b, Callback(b, "Update"), null, false));
				RunCoroutines();
				RunInvokes();
				ForObjects(g => {
					foreach (Component c in g.comps.ToArray()) if (c is Animation && ((Animation)c).enabled) ((Animation)c).Advance(Time.frameDelta);
				});
				Each(b => b.started, b => Run(b, Callback(b, "LateUpdate"), null, false));
				EndOfFrame();
			} finally {
				inFrame = false;
				Time.inFixed = false;
			}
		}

		static void ForObjects(Action<GameObject> act) {
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.activeInHierarchy) act(g);
		}

		static void Each(Func<MonoBehaviour, bool> which, Action<MonoBehaviour> act) {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			ForObjects(g => {
				foreach (Component c in g.comps) if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			});
			foreach (MonoBehaviour b in all) if (!b.destroyed && b.awoken && b.on && b.go.inScene && b.go.activeInHierarchy && which(b)) act(b);
		}

		static void EndOfFrame() {
			while (true) {
				List<Object> due = new List<Object>();
				doomed.RemoveAll(d => {
					if (d.Value > Time.now + 1e-6) return false;
					due.Add(d.Key);
					return true;
				});
				if (due.Count == 0) break;
				foreach (Object o in due) DestroyNow(o);
			}
			if (levelPending) {
				levelPending = false;
				LoadScene();
			}
		}

		public static void Reset() {
			foreach (GameObject g in objects) Forget(g);
			foreach (GameObject g in prefabs.Values) Forget(g);
			objects.Clear();
			prefabs.Clear();
			Resources.cache.Clear();
			PlayerPrefs.prefs.Clear();
			errors.Clear();
			coroutines.Clear();
			invokes.Clear();
			doomed.Clear();
			Time.Reset();
			Input.Reset();
			quit = levelPending = false;
			openedUrl = null;
			buildScene = null;
			levelName = "Main";
			levelIndex = 0;
			frameTime = 0.02f;
			pointer = Vector3.zero;
			pointed = null;
			// Each reset seeds the generator with 0, so runs repeat exactly, unlike Unity, which
			// seeds differently on each launch.
			Random.rng = new System.Random(0);
			Screen.width = 1280;
			Screen.height = 720;
		}

		static void Forget(GameObject g) {
			g.destroyed = true;
			foreach (Component c in g.comps) c.destroyed = true;
		}

		internal static void Fail(Exception e) {
			errors.Add(e);
			Console.Out.WriteLine("Error: " + e);
		}

		internal static MethodInfo FindMethod(Type type, string name, int args, object value) {
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == args && (args == 0 || (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value)))) return m;
				}
			}
			return null;
		}

		static MethodInfo Callback(MonoBehaviour b, string name) {
			Dictionary<string, MethodInfo> known;
			if (!callbacks.TryGetValue(b.GetType(), out known)) callbacks[b.GetType()] = known = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!known.TryGetValue(name, out m)) known[name] = m = FindMethod(b.GetType(), name, 0, null);
			return m;
		}

		static void Run(MonoBehaviour b, MethodInfo m, object[] args, bool coroutine) {
			if (m == null) return;
			try {
				IEnumerator routine = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
				if (routine != null && coroutine) StartCoroutine(b, routine, m.Name);
			} catch (Exception e) {
				Fail(e);
			}
		}

		internal static void Wake(MonoBehaviour b) {
			b.awoken = true;
			Run(b, Callback(b, "Awake"), null, false);
			if (b.on && !b.destroyed && b.go.activeInHierarchy) Run(b, Callback(b, "OnEnable"), null, false);
		}

		internal static void EnabledChanged(Behaviour behaviour) {
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (b != null && b.awoken && !b.destroyed && b.go.inScene && b.go.activeInHierarchy) Run(b, Callback(b, b.on ? "OnEnable" : "OnDisable"), null, false);
		}

		internal static void Send(GameObject g, string name, object value, SendMessageOptions options) {
			if (!g.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in g.comps.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				MethodInfo m = (value != null ? FindMethod(b.GetType(), name, 1, value) : null) ?? FindMethod(b.GetType(), name, 0, null) ?? FindMethod(b.GetType(), name, 1, value);
				if (m == null) continue;
				received = true;
				Run(b, m, m.GetParameters().Length == 1 ? new[] { value } : null, true);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static void Subtree(GameObject g, List<GameObject> into) {
			into.Add(g);
			foreach (Transform c in g.transform.children) Subtree(c.go, into);
		}

		internal static void Reactivate(GameObject root, Action change) {
			List<GameObject> all = new List<GameObject>();
			Subtree(root, all);
			bool[] was = all.ConvertAll(g => g.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < all.Count; i++) {
				GameObject g = all[i];
				bool now = g.activeInHierarchy;
				if (g.destroyed || !g.inScene || now == was[i]) continue;
				foreach (Component c in g.comps.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed || g.activeInHierarchy != now) continue;
					if (now && !b.awoken) Wake(b);
					else if (now && b.on) Run(b, Callback(b, "OnEnable"), null, false);
					else if (!now) {
						if (b.awoken && b.on) Run(b, Callback(b, "OnDisable"), null, false);
						b.StopAllCoroutines();
					}
				}
			}
		}

		internal static Transform Placeholder(Transform parent, string name) {
			GameObject g = new GameObject(name, parent.go.inScene);
			g.transform.parentTransform = parent;
			parent.children.Add(g.transform);
			return g.transform;
		}

		internal static void Unscene(GameObject prefab) {
			List<GameObject> all = new List<GameObject>();
			Subtree(prefab, all);
			foreach (GameObject g in all) {
				g.inScene = false;
				objects.Remove(g);
			}
		}

		internal static GameObject FindObject(string path) {
			string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			for (int pass = 0; pass < 2; pass++) {
				foreach (GameObject g in objects) {
					if (g.destroyed || g.name != parts[0] || (parts.Length > 1 && g.transform.parentTransform != null)) continue;
					Transform t = g.transform;
					for (int i = 1; i < parts.Length && t != null; i++) t = t.Child(parts[i]);
					if (t != null && (pass == 1 || t.go.activeInHierarchy)) return t.go;
				}
			}
			if (parts.Length == 1) return new GameObject(parts[0]);
			GameObject root = objects.Find(g => !g.destroyed && g.name == parts[0] && g.transform.parentTransform == null) ?? new GameObject(parts[0]);
			return root.transform.Find(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
		}

		internal static bool IsEngineComponent(Type t) {
			return typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && (t.Namespace ?? "").StartsWith("UnityEngine");
		}

		internal static void Destroy(Object o, float delay) {
			// Unity always defers destruction until after the current Update loop; here a
			// zero-delay Destroy made outside Frame takes effect at once.
			if (!inFrame && delay <= 0f) DestroyNow(o);
			else doomed.Add(new KeyValuePair<Object, double>(o, Time.now + delay));
		}

		static void DestroyNow(Object o) {
			if ((object)o == null || o.destroyed || o.dying) return;
			o.dying = true;
			GameObject go = o as GameObject;
			Component component = o as Component;
			if (go != null) {
				List<GameObject> all = new List<GameObject>();
				Subtree(go, all);
				foreach (GameObject g in all) {
					g.dying = true;
					foreach (Component c in g.comps.ToArray()) Retire(c);
				}
				foreach (GameObject g in all) {
					g.destroyed = true;
					foreach (Component c in g.comps) c.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			} else if (component is Transform) {
				o.dying = false;
				Debug.LogError("Can't destroy Transform component of '" + component.name + "'.");
			} else if (component != null) {
				Retire(component);
				component.destroyed = true;
				component.go.comps.Remove(component);
			} else {
				o.destroyed = true;
			}
		}

		static void Retire(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !b.awoken) return;
			if (b.on && b.go.inScene && b.go.activeInHierarchy) Run(b, Callback(b, "OnDisable"), null, false);
			Run(b, Callback(b, "OnDestroy"), null, false);
			b.StopAllCoroutines();
		}

		internal static void LoadLevel(string name, int index) {
			pendingLevel = name;
			levelIndex = index;
			if (inFrame) levelPending = true;
			else LoadScene();
		}

		static void LoadScene() {
			levelName = pendingLevel ?? levelName;
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.transform.parentTransform == null && !g.kept) DestroyNow(g);
			if (buildScene != null) buildScene();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string method) {
			if (routine == null || b == null) return null;
			if (!b.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = b, root = routine, method = method };
			c.stack.Add(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c) {
			while (!c.done) {
				IEnumerator top = c.stack[c.stack.Count - 1];
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					c.done = true;
					Fail(e);
					return;
				}
				if (c.done) return;
				if (!more) {
					c.stack.RemoveAt(c.stack.Count - 1);
					c.done = c.stack.Count == 0;
					continue;
				}
				IEnumerator sub = top.Current as IEnumerator;
				if (sub != null) {
					c.stack.Add(sub);
					continue;
				}
				c.wait = top.Current;
				c.waitFrame = Time.frameCount;
				WaitForSeconds w = c.wait as WaitForSeconds;
				c.waitUntil = w != null ? Time.now + w.seconds : 0;
				return;
			}
		}

		static bool Ready(Coroutine c) {
			if (c.owner == null || !c.owner.go.activeInHierarchy) {
				c.done = true;
				return false;
			}
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			if (c.wait is WWW) return ((WWW)c.wait).isDone;
			if (Time.frameCount <= c.waitFrame) return false;
			return !(c.wait is WaitForSeconds) || Time.now + 1e-5 >= c.waitUntil;
		}

		static void RunCoroutines() {
			foreach (Coroutine c in coroutines.ToArray()) if (!c.done && Ready(c)) Step(c);
			coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes() {
			foreach (Invocation i in invokes.ToArray()) {
				for (int n = 0; n < 100 && !i.cancelled && Time.now + 1e-5 >= i.at; n++) {
					MethodInfo m = i.owner == null ? null : Callback(i.owner, i.method);
					if (m == null) {
						if (i.owner != null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
						i.cancelled = true;
						break;
					}
					if (i.rate > 0f) i.at += i.rate;
					else i.cancelled = true;
					Run(i.owner, m, null, false);
				}
			}
			invokes.RemoveAll(i => i.cancelled);
		}

		internal static GameObject CloneHierarchy(GameObject source, Vector3? position, Quaternion? rotation) {
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject root = CopyTree(source, null, map, made);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localRotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<object, object> pair in map) if (pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, map, 0);
			foreach (GameObject g in made) {
				g.inScene = true;
				objects.Add(g);
			}
			foreach (GameObject g in made) {
				foreach (Component c in g.comps.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.destroyed && !b.awoken && g.activeInHierarchy) Wake(b);
				}
			}
			return root;
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<GameObject> made) {
			GameObject g = new GameObject(s.name, false) { tag = s.tag, layer = s.layer };
			g.active = s.active;
			made.Add(g);
			map[s] = g;
			map[s.transform] = g.transform;
			g.transform.localPosition = s.transform.localPosition;
			g.transform.localRotation = s.transform.localRotation;
			g.transform.localScale = s.transform.localScale;
			if (parent != null) {
				g.transform.parentTransform = parent;
				parent.children.Add(g.transform);
			}
			foreach (Component c in s.comps) {
				if (c is Transform) continue;
				Component k = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : (Component)c.ShallowCopy();
				k.go = g;
				if (k is Behaviour) ((Behaviour)k).on = ((Behaviour)c).on;
				k.Cloned();
				g.comps.Add(k);
				map[c] = k;
			}
			foreach (Transform child in s.transform.children) CopyTree(child.go, g.transform, map, made);
			return g;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type) {
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
					if (Serializable(f.FieldType, true)) yield return f;
				}
			}
		}

		static bool Serializable(Type t, bool collection) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			if (t.IsArray) return collection && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
			if (t.IsGenericType) return collection && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0], false);
			return GameSerializable(t);
		}

		static bool GameSerializable(Type t) {
			string ns = t.Namespace ?? "";
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && !ns.StartsWith("System") && !ns.StartsWith("UnityEngine");
		}

		internal static void Fill(object target, bool inScene, int depth) {
			if (depth > 7) return;
			foreach (FieldInfo f in SerializedFields(target.GetType())) {
				Type t = f.FieldType;
				if (t.IsValueType || f.GetValue(target) != null) continue;
				object blank = null;
				// Unity leaves an unassigned reference field null; here Fill gives each null
				// serialized GameObject, Transform or engine component field a fresh empty object
				// named after the field.
				if (t == typeof(GameObject)) blank = new GameObject(f.Name, inScene);
				else if (t == typeof(Transform)) blank = new GameObject(f.Name, inScene).transform;
				else if (IsEngineComponent(t)) blank = new GameObject(f.Name, inScene).AddComponent(t);
				else if (typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && (t.Namespace ?? "").StartsWith("UnityEngine") && t != typeof(Object)) {
					Object asset = (Object)Activator.CreateInstance(t == typeof(Texture) ? typeof(Texture2D) : t, true);
					asset.name = f.Name;
					blank = asset;
				} else if (t == typeof(string)) blank = "";
				else if (t.IsArray) blank = Array.CreateInstance(t.GetElementType(), 0);
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) blank = Activator.CreateInstance(t);
				else if (GameSerializable(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
					blank = Activator.CreateInstance(t, true);
					Fill(blank, inScene, depth + 1);
				}
				if (blank != null) f.SetValue(target, blank);
			}
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map, int depth) {
			foreach (FieldInfo f in SerializedFields(source.GetType())) f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth) {
			object mapped;
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is Array) {
				Array a = (Array)v, copy = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return copy;
			}
			if (v is IList) {
				IList list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in (IList)v) list.Add(CopyValue(item, map, depth));
				return list;
			}
			if (depth > 7 || !GameSerializable(v.GetType())) return v;
			object fresh = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, fresh, map, depth + 1);
			return fresh;
		}
	}
}
