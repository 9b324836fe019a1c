// Stand-in for the Unity 4 engine (UnityEngine): the engine's components (animation, audio, particles, rendering, camera, light, colliders, rigidbodies) and assets.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class AnimationState {
		internal AnimationState(string name) { this.name = name; }
		public string name { get; set; }
		/// <summary>
		/// Every clip is one second long here; in Unity, length is the clip's real duration.
		/// </summary>
		public float length { get { return 1f; } }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public bool enabled { get; set; }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public sealed class Animation : Behaviour {
		List<AnimationState> states = new List<AnimationState>();
		List<string> queue = new List<string>();
		string last;

		public AnimationState this[string name] {
			get {
				// An unknown name creates a new state here, where Unity's indexer returns null.
				AnimationState s = states.Find(x => x.name == name);
				if (s == null) states.Add(s = new AnimationState(name));
				return s;
			}
		}

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { return states.Exists(s => s.enabled && s.name == name); }

		public bool Play() {
			string name = last ?? (states.Count > 0 ? states[0].name : null);
			return name != null && Play(name);
		}

		/// <summary>
		/// Always returns true here, even for a name with no clip; Unity returns false when the
		/// clip is missing.
		/// </summary>
		public bool Play(string name) {
			AnimationState s = this[name];
			foreach (AnimationState other in states) if (other != s) Halt(other);
			if (!s.enabled && s.speed > 0f && s.time >= s.length) s.time = 0f;
			s.enabled = true;
			last = name;
			return true;
		}

		public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }

		public AnimationState PlayQueued(string name, QueueMode queueMode) {
			if (queueMode == QueueMode.PlayNow || !isPlaying) Play(name);
			else queue.Add(name);
			return this[name];
		}

		public void Stop() {
			foreach (AnimationState s in states) Halt(s);
			queue.Clear();
		}

		public void Stop(string name) {
			foreach (AnimationState s in states) if (s.name == name) Halt(s);
		}

		static void Halt(AnimationState s) {
			s.enabled = false;
			s.time = 0f;
		}

		internal void Advance(float deltaTime) {
			foreach (AnimationState s in states) {
				if (!s.enabled) continue;
				s.time += deltaTime * s.speed;
				if (s.speed > 0f && s.time >= s.length - 1e-5f) {
					s.time = s.length;
					s.enabled = false;
				} else if (s.speed < 0f && s.time <= 1e-5f) {
					s.time = 0f;
					s.enabled = false;
				}
			}
			if (queue.Count > 0 && !isPlaying) {
				AnimationState next = this[queue[0]];
				queue.RemoveAt(0);
				next.time = next.speed < 0f ? next.length : 0f;
				Play(next.name);
			}
		}

		internal override void Cloned() {
			states = states.ConvertAll(s => s.Copy());
			queue = new List<string>(queue);
		}
	}

	public struct AnimatorStateInfo {
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return name == state; }
	}

	public sealed class Animator : Behaviour {
		Dictionary<int, object> values = new Dictionary<int, object>();
		string state;

		public float speed { get; set; } = 1f;

		public static int StringToHash(string name) {
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			return (int)h;
		}

		public void SetBool(string name, bool value) { values[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { values[id] = value; }
		public void SetFloat(string name, float value) { values[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { values[id] = value; }
		public void SetInteger(string name, int value) { values[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { values[id] = value; }
		public void SetTrigger(string name) { values[StringToHash(name)] = true; }
		public void SetTrigger(int id) { values[id] = true; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { object v; return values.TryGetValue(id, out v) && v is bool && (bool)v; }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { object v; return values.TryGetValue(id, out v) && v is float ? (float)v : 0f; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { object v; return values.TryGetValue(id, out v) && v is int ? (int)v : 0; }
		public void Play(string stateName) { state = stateName; }
		public void StopPlayback() { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
		internal override void Cloned() { values = new Dictionary<int, object>(values); }
	}

	public sealed class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public bool loop { get; set; }
		public float pitch { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// PlayOneShot does nothing here; Unity plays the clip once alongside the source.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public sealed class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public int particleCount { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Emit only adds to the count here, and particles never expire.
		/// </summary>
		public void Emit(int count) { particleCount += count; }
	}

	public class Renderer : Component {
		Material[] shared, owned;

		public bool enabled { get; set; } = true;
		/// <summary>
		/// Settable and true by default here; in Unity, isVisible is read-only and reports whether
		/// any camera renders the object.
		/// </summary>
		public bool isVisible { get; set; } = true;

		Material[] Shared { get { return shared ?? (shared = new[] { new Material() }); } }

		public Material sharedMaterial { get { return Shared[0]; } set { shared = new[] { value }; owned = null; } }
		public Material[] sharedMaterials { get { return (Material[])Shared.Clone(); } set { shared = (Material[])value.Clone(); owned = null; } }
		public Material material { get { return materials[0]; } set { shared = owned = new[] { value }; } }

		public Material[] materials {
			get {
				if (owned == null) shared = owned = Array.ConvertAll(Shared, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
				return (Material[])owned.Clone();
			}
			set { shared = owned = (Material[])value.Clone(); }
		}

		internal override void Cloned() { owned = null; }
	}

	public sealed class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public sealed class TextMesh : Component {
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public Font font { get; set; }
		public float characterSize { get; set; } = 1f;
	}

	public sealed class Camera : Behaviour {
		public float aspect { get; set; } = 16f / 9f;
		public float orthographicSize { get; set; } = 5f;
		public int cullingMask { get; set; } = -1;
		public DepthTextureMode depthTextureMode { get; set; }

		/// <summary>
		/// Scores each camera, 2 for the MainCamera tag and 1 for active and enabled, and returns
		/// the first highest, so an untagged camera can be returned. Unity returns null when no
		/// enabled camera is tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				Camera best = null;
				int bestScore = -1;
				foreach (GameObject g in Host.objects) {
					Camera c = g.destroyed ? null : (Camera)g.Find(typeof(Camera));
					if (c == null) continue;
					int score = (g.tag == "MainCamera" ? 2 : 0) + (g.activeInHierarchy && c.enabled ? 1 : 0);
					if (score > bestScore) {
						best = c;
						bestScore = score;
					}
				}
				return best;
			}
		}

		/// <summary>
		/// Treats every camera as orthographic at its own position and passes z through: size 5,
		/// aspect 16/9 and viewport (0,0) give the camera position minus (8.89, 5). Unity uses the
		/// camera's projection and reads z as distance from the camera.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 position) {
			float h = orthographicSize * 2f;
			return transform.position + new Vector3((position.x - 0.5f) * h * aspect, (position.y - 0.5f) * h, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 p = ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
			return new Ray(p, Vector3.forward);
		}
	}

	public sealed class Light : Behaviour {
		public Color color { get; set; } = Color.white;
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class Collider2D : Behaviour {
		public bool isTrigger { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class BoxCollider2D : Collider2D {
		public Vector2 center { get; set; }
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		/// <summary>
		/// Rotation is ignored when sizing here, unlike Unity's world-space bounds.
		/// </summary>
		public override Bounds bounds {
			get {
				Vector3 s = transform.localScale;
				return new Bounds(transform.position + (Vector3)center, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0f));
			}
		}
	}

	public sealed class CircleCollider2D : Collider2D {
		public Vector2 center { get; set; }
		public float radius { get; set; } = 0.5f;

		public override Bounds bounds {
			get {
				Vector3 s = transform.localScale;
				float d = 2f * radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
				return new Bounds(transform.position + (Vector3)center, new Vector3(d, d, 0f));
			}
		}
	}

	public sealed class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { velocity += Change(force, mode); }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity += Change(torque, mode); }

		Vector3 Change(Vector3 v, ForceMode mode) {
			switch (mode) {
				case ForceMode.Impulse: return v / mass;
				case ForceMode.VelocityChange: return v;
				case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
				default: return v * Time.fixedDeltaTime / mass;
			}
		}

		internal void Step(float dt) {
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
		}
	}

	public sealed class Rigidbody2D : Component {
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float gravityScale { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float mass { get; set; } = 1f;
		public bool fixedAngle { get; set; }
		public bool isKinematic { get; set; }

		public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime / mass; }

		/// <summary>
		/// drag, angularDrag and angularVelocity do not affect motion here, unlike in Unity.
		/// </summary>
		internal void Step(float dt) {
			if (isKinematic) return;
			velocity += Physics2D.gravity * gravityScale * dt;
			transform.position += (Vector3)(velocity * dt);
			if (velocity.y <= 0f) Physics2D.Land(this, velocity.y * dt);
		}
	}

	public sealed class Collision2D {
		readonly GameObject other;
		readonly Collider2D otherCollider;
		public Collision2D(GameObject gameObject, Collider2D collider = null) { other = gameObject; otherCollider = collider; }
		public GameObject gameObject { get { return other; } }
		public Collider2D collider { get { return otherCollider ?? other.collider2D; } }
		public Transform transform { get { return other.transform; } }
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material() { }

		public Material(Material source) {
			name = source.name;
			renderQueue = source.renderQueue;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public int renderQueue { get; set; } = 2000;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		internal override void Cloned() {
			colors = new Dictionary<string, Color>(colors);
			textures = new Dictionary<string, Texture>(textures);
			offsets = new Dictionary<string, Vector2>(offsets);
		}
	}

	public class Texture : Object {
		public int width { get; set; }
		public int height { get; set; }
	}

	public sealed class Texture2D : Texture {
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object { }

	public sealed class Font : Object {
		Material fontMaterial;
		public Material material { get { return fontMaterial ?? (fontMaterial = new Material()); } set { fontMaterial = value; } }
	}

	public sealed class AudioClip : Object {
		public float length { get; set; }
	}

	public sealed class TextAsset : Object {
		public string text { get; internal set; } = "";
		public byte[] bytes { get; internal set; } = new byte[0];
		public override string ToString() { return text; }
	}
}
