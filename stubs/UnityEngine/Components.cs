// Stand-in for Unity's built-in components (Unity engine). Physics is not simulated:
// CharacterController.Move moves the transform, Physics.Raycast tests a ray against the boxes of
// active colliders, NavMeshAgent walks straight to its destination, Animator keeps its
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
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			return CollisionFlags.None;
		}

		public bool SimpleMove(Vector3 speed)
		{
			transform.position += new Vector3(speed.x, 0f, speed.z) * Time.deltaTime;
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
