// Stand-in for Unity's built-in components (Unity engine). Physics, plainly: each collider is a
// box centred on its transform and turned with it; each frame trigger pairs get OnTriggerEnter and
// OnTriggerExit, non-kinematic bodies move by their velocity and fall, CharacterController.Move
// reports the bodies it runs into, SimpleMove falls, and a faller lands on the top of the nearest
// solid collider below it or keeps its height where there is none. Physics.Raycast tests a ray
// against the boxes, NavMeshAgent walks straight to its destination, Animator keeps its
// parameters. Rendering and sound components only keep their state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		/// <summary>Not Unity's: the box this collider fills, centred on the transform.</summary>
		public Vector3 size { get; set; } = Vector3.one;
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public Vector3 velocity { get; set; }
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		float fallSpeed;

		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			foreach (Collider other in Physics.Overlapping(this))
				if (!other.isTrigger && other.attachedRigidbody != null)
					SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = other, moveDirection = motion.normalized }, SendMessageOptions.DontRequireReceiver);
			return CollisionFlags.None;
		}

		public bool SimpleMove(Vector3 speed)
		{
			transform.position += new Vector3(speed.x, 0f, speed.z) * Time.deltaTime;
			fallSpeed = Physics.Fall(this, fallSpeed);
			return true;
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public Vector3 moveDirection { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		const float Gravity = 9.81f;
		static List<(Collider a, Collider b)> touching = new List<(Collider, Collider)>();

		static bool Live(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;

		static Collider[] Colliders() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled).ToArray();

		/// <summary>Run each frame after the scripts: bodies move and fall, then trigger pairs that
		/// began to overlap get OnTriggerEnter, and those that parted OnTriggerExit.</summary>
		internal static void Step()
		{
			foreach (Rigidbody body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r && !r.isKinematic).ToArray())
			{
				Vector3 v = body.velocity;
				body.transform.position += new Vector3(v.x, 0f, v.z) * Time.deltaTime;
				Collider c = body.GetComponent<Collider>();
				if (c) body.velocity = new Vector3(v.x, -Fall(c, -v.y), v.z);
			}
			Collider[] all = Colliders();
			var now = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j])) now.Add((all[i], all[j]));
			var before = touching;
			touching = now;
			foreach (var (a, b) in now)
				if (!Has(before, a, b) && Live(a) && Live(b)) Engine.Touch(a, b, "OnTriggerEnter");
			foreach (var (a, b) in before)
				if (!Has(now, a, b) && Live(a) && Live(b)) Engine.Touch(a, b, "OnTriggerExit");
		}

		static bool Has(List<(Collider a, Collider b)> pairs, Collider a, Collider b) =>
			pairs.Exists(p => (ReferenceEquals(p.a, a) && ReferenceEquals(p.b, b)) || (ReferenceEquals(p.a, b) && ReferenceEquals(p.b, a)));

		internal static void Reset() => touching.Clear();

		internal static IEnumerable<Collider> Overlapping(Collider c) => Colliders().Where(o => o.gameObject != c.gameObject && Overlap(c, o));

		/// <summary>Lowers a faller by its fall speed, grown by gravity, down to the top of the nearest
		/// solid collider below it; returns the new fall speed (0 on the ground or with nothing below).</summary>
		internal static float Fall(Collider c, float speed)
		{
			float bottom = c.transform.position.y - Extent(c).y, ground = float.MinValue;
			foreach (Collider o in Colliders())
			{
				if (o.isTrigger || o.gameObject == c.gameObject) continue;
				Vector3 d = c.transform.position - o.transform.position, e = Extent(o);
				float top = o.transform.position.y + e.y;
				if (Mathf.Abs(d.x) <= e.x && Mathf.Abs(d.z) <= e.z && top <= bottom + 1e-3f) ground = Mathf.Max(ground, top);
			}
			if (ground == float.MinValue) return 0f;
			speed += Gravity * Time.deltaTime;
			float drop = Mathf.Min(speed * Time.deltaTime, bottom - ground);
			c.transform.position += Vector3.down * drop;
			return bottom - drop <= ground ? 0f : speed;
		}

		static Vector3[] Axes(Collider c)
		{
			Quaternion r = c.transform.rotation;
			return new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
		}

		// The half size of the box along the world axes.
		static Vector3 Extent(Collider c)
		{
			Vector3[] u = Axes(c);
			Vector3 h = c.size * 0.5f;
			return new Vector3(Radius(u, h, Vector3.right), Radius(u, h, Vector3.up), Radius(u, h, Vector3.forward));
		}

		static float Radius(Vector3[] u, Vector3 h, Vector3 axis) =>
			h.x * Mathf.Abs(Vector3.Dot(u[0], axis)) + h.y * Mathf.Abs(Vector3.Dot(u[1], axis)) + h.z * Mathf.Abs(Vector3.Dot(u[2], axis));

		// Two turned boxes overlap unless one of the fifteen separating axes parts them.
		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = b.transform.position - a.transform.position, ha = a.size * 0.5f, hb = b.size * 0.5f;
			if (d.magnitude >= ha.magnitude + hb.magnitude) return false;
			Vector3[] ua = Axes(a), ub = Axes(b);
			var axes = new List<Vector3>(ua.Concat(ub));
			foreach (Vector3 x in ua) foreach (Vector3 y in ub) axes.Add(Vector3.Cross(x, y));
			foreach (Vector3 axis in axes)
				if (axis.sqrMagnitude > 1e-6f && Mathf.Abs(Vector3.Dot(d, axis)) >= Radius(ua, ha, axis) + Radius(ub, hb, axis)) return false;
			return true;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float best = float.MaxValue;
			Vector3 d = direction.normalized;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					if (!c.enabled || c.isTrigger) continue;
					float? t = Enter(origin, d, c.transform.position, c.size * 0.5f);
					if (t.HasValue && t.Value <= maxDistance && t.Value < best)
					{
						best = t.Value;
						hitInfo = new RaycastHit { transform = c.transform, distance = t.Value, collider = c };
					}
				}
			}
			return best != float.MaxValue;
		}

		// Distance along the ray to where it enters the box; null when it misses or starts inside.
		static float? Enter(Vector3 o, Vector3 d, Vector3 center, Vector3 half)
		{
			float tmin = float.MinValue, tmax = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, lo = { center.x - half.x, center.y - half.y, center.z - half.z }, hi = { center.x + half.x, center.y + half.y, center.z + half.z };
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(ds[i]) < 1e-7f) { if (os[i] < lo[i] || os[i] > hi[i]) return null; continue; }
				float a = (lo[i] - os[i]) / ds[i], b = (hi[i] - os[i]) / ds[i];
				tmin = Mathf.Max(tmin, Mathf.Min(a, b));
				tmax = Mathf.Min(tmax, Mathf.Max(a, b));
			}
			if (tmax < tmin || tmin < 0f) return null;
			return tmin;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		internal override void ResetForClone(GameObject go) { base.ResetForClone(go); parameters = new Dictionary<string, object>(parameters); }
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
	}

	public class Texture : Object { }
	public class AudioClip : Object { }

	public class TextAsset : Object
	{
		public TextAsset() { text = ""; }
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset { get; set; }
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string name, Texture value) => textures[name] = value;
		public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		public Material material { get => mat ??= new Material { name = name }; set => mat = value; }
		internal override void ResetForClone(GameObject go) { base.ResetForClone(go); mat = null; }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}

	public class TextMesh : Component
	{
		string value = "";
		public string text { get => value; set { this.value = value; Engine.Shown(this, value); } }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class ParticleSystem : Component
	{
		internal bool emitting;
		public EmissionModule emission => new EmissionModule(this);

		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			public bool enabled { get => system.emitting; set => system.emitting = value; }
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		float playingUntil = -1f;
		public AudioClip clip { get; set; }
		/// <summary>Set by the scene, as in the inspector.</summary>
		public bool loop { get; set; }
		/// <summary>Nothing is heard: a clip counts as one second long, a looping one plays until stopped.</summary>
		public bool isPlaying => Time.time < playingUntil;
		public void Play() => playingUntil = loop ? float.MaxValue : Time.time + 1f;
		public void Stop() => playingUntil = -1f;
	}
}
