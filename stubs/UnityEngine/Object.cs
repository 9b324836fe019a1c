// Stand-in for the Unity 4 engine (UnityEngine): objects, game objects, components, transforms and behaviours, run headless on .NET.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		internal bool destroyed, dying;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : original as GameObject;
			if (source == null) {
				Object copy = original.ShallowCopy();
				copy.Cloned();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject root = Host.CloneHierarchy(source, position, rotation);
			return component != null ? root.comps[source.comps.IndexOf(component)] : (Object)root;
		}

		internal Object ShallowCopy() {
			Object o = (Object)MemberwiseClone();
			o.destroyed = o.dying = false;
			return o;
		}

		internal virtual void Cloned() { }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj != null) Host.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject g = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (g == null) return;
			Transform t = g.transform;
			while (t.parentTransform != null) t = t.parentTransform;
			t.go.kept = true;
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject g in Host.objects) {
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

		public static implicit operator bool(Object o) { return o != null; }

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o == null ? destroyed : (object)this == o; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> comps = new List<Component>();
		internal bool active = true, inScene, kept;
		readonly Transform t;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene) {
			this.name = name;
			t = new Transform();
			t.go = this;
			comps.Add(t);
			this.inScene = inScene;
			if (inScene) Host.objects.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public int layer;
		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (t.parentTransform == null || t.parentTransform.go.activeInHierarchy); } }

		public void SetActive(bool value) {
			if (active != value) Host.Reactivate(this, () => active = value);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) {
			Component c = Find(type);
			// When no component matches and Host.IsEngineComponent accepts the type, this stub
			// adds one and returns it, unlike Unity, which returns null.
			if (c == null && Host.IsEngineComponent(type)) c = AddComponent(type);
			return c;
		}

		internal Component Find(Type type) {
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component c in comps) if (c is T) found.Add((T)(object)c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() {
			Component c = FindInChildren(typeof(T));
			// As in GetComponent, a type that Host.IsEngineComponent accepts is added to this
			// object when no match is found, unlike Unity, which returns null.
			if (c == null && Host.IsEngineComponent(typeof(T))) c = AddComponent(typeof(T));
			return (T)(object)c;
		}

		Component FindInChildren(Type type) {
			if (!activeInHierarchy) return null;
			Component c = Find(type);
			foreach (Transform child in t.children) if (c == null) c = child.go.FindInChildren(type);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			if (type == typeof(Transform)) return t;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (needed != null && Find(needed) == null) AddComponent(needed);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				Host.Fill(b, inScene, 0);
				if (inScene && activeInHierarchy) Host.Wake(b);
			}
			return c;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public void SendMessage(string methodName) { Host.Send(this, methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Host.Send(this, methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, options); }

		public static GameObject Find(string name) { return name == null ? null : Host.FindObject(name); }
	}

	public abstract class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.camera; } }
		public Collider collider { get { return go.collider; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public Light light { get { return go.light; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 local, scale = Vector3.one;
		Quaternion turn = Quaternion.identity;

		internal Transform() { }

		public Vector3 localPosition { get { return local; } set { local = value; } }
		/// <summary>
		/// World position here is the parent's position plus the local offset, ignoring the
		/// parent's rotation and scale, unlike Unity, which applies both.
		/// </summary>
		public Vector3 position { get { return parentTransform == null ? local : parentTransform.position + local; } set { local = parentTransform == null ? value : value - parentTransform.position; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Quaternion localRotation { get { return turn; } set { turn = value; } }
		/// <summary>
		/// Returns and sets the local rotation, unlike Unity, where rotation is the world rotation
		/// combined through all parents.
		/// </summary>
		public Quaternion rotation { get { return turn; } set { turn = value; } }
		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }

		void SetParent(Transform p) {
			if (p == null) p = null;
			if ((object)p == parentTransform) return;
			for (Transform a = p; a != null; a = a.parentTransform) if ((object)a == this) return;
			Vector3 world = position;
			Host.Reactivate(go, () => {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = p;
				if (p != null) p.children.Add(this);
			});
			position = world;
		}

		/// <summary>
		/// An index past the last child makes this stub add placeholder children until it exists,
		/// unlike Unity, which throws for any index out of range.
		/// </summary>
		public Transform GetChild(int index) {
			if (index < 0) throw new UnityException("Transform child out of bounds");
			while (children.Count <= index) Host.Placeholder(this, "New Game Object");
			return children[index];
		}

		public Transform Find(string name) {
			Transform t = this;
			// A missing path segment makes this stub create a placeholder child with that name,
			// unlike Unity, whose Transform.Find returns null.
			foreach (string part in name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)) t = t.Child(part) ?? Host.Placeholder(t, part);
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		internal Transform Child(string name) {
			foreach (Transform c in children) if (c.go.name == name) return c;
			return null;
		}

		public void Translate(float x, float y, float z) { local += new Vector3(x, y, z); }
		public void Translate(Vector3 translation) { local += translation; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public abstract class Behaviour : Component {
		internal bool on = true;
		public bool enabled { get { return on; } set { if (on != value) { on = value; Host.EnabledChanged(this); } } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value) {
			var m = Host.FindMethod(GetType(), methodName, value == null ? 0 : 1, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Host.StartCoroutine(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), methodName);
		}

		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in Host.coroutines) if (c.owner == this && c.method == methodName) c.done = true;
		}

		public void StopCoroutine(IEnumerator routine) {
			foreach (Coroutine c in Host.coroutines) if (c.owner == this && c.root == routine) c.done = true;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in Host.coroutines) if (c.owner == this) c.done = true;
		}

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Invocation(this, methodName, time, 0f)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Invocation(this, methodName, time, repeatRate)); }

		public void CancelInvoke() {
			foreach (Invocation i in Host.invokes) if (i.owner == this) i.cancelled = true;
		}

		public void CancelInvoke(string methodName) {
			foreach (Invocation i in Host.invokes) if (i.owner == this && i.method == methodName) i.cancelled = true;
		}
	}

	public class UnityException : Exception {
		public UnityException(string message) : base(message) { }
	}
}
