// Not Unity's API: the small host interface of the engine stand-in. The example program and the
// tests use it to register scenes and prefabs, step frames, and deliver what the player's pet
// meets by hand (a trigger) and what the touch screen would (keys, taps).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
		internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
		static (string name, AsyncOperation op, int frame)? pendingLoad;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseDown;
		internal static Vector2? touch;
		static bool tapOnly;
		internal static float levelLoadTime;
		static readonly Queue<Action> later = new Queue<Action>();

		/// <summary>Runs the action at the start of the next frame, as a callback from a service would arrive.</summary>
		public static void Later(Action action) => later.Enqueue(action);

		public static int frameCount { get; private set; }
		/// <summary>Every line Debug wrote, for tests to read.</summary>
		public static readonly List<string> log = new List<string>();
		/// <summary>Called with what a player would notice: texts set, windows opened or closed.</summary>
		public static event Action<string> Notice;
		internal static void Shown(Component c, string text) => Notice?.Invoke("text " + Path(c.transform) + ": " + text.Replace("\n", "\\n"));
		internal static void Switched(GameObject go) => Notice?.Invoke((go.activeSelf ? "open " : "close ") + Path(go.transform));
		static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

		public static void RegisterScene(string name, int buildIndex, Action build) => scenes[name] = (buildIndex, build);
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; prefabs.Remove(path); }

		/// <summary>Clears the world, the prefs, the clock and the input; registrations stay.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.DestroyNow();
			objects.Clear();
			prefabs.Clear();
			destroyQueue.Clear();
			pendingLoad = null;
			later.Clear();
			keysDown.Clear(); mouseDown = false; touch = null;
			frameCount = 0;
			Time.Reset();
			SceneManager.Reset();
			Physics.Reset();
			PlayerPrefs.Reset();
			log.Clear();
		}

		/// <summary>Loads a scene at once, as the player would start the game from it.</summary>
		public static void LoadNow(string sceneName) => DoLoad(sceneName, null);

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Step(float dt)
		{
			frameCount++;
			Time.Advance(dt);
			if (pendingLoad is var (name, op, frame))
			{
				if (frameCount > frame + 1) { pendingLoad = null; DoLoad(name, op); }
				else op.progress = 0.9f;
			}
			for (int n = later.Count; n > 0; n--) later.Dequeue()();
			MonoBehaviour[] all = Behaviours();
			foreach (MonoBehaviour b in all)
				if (!b.started && Live(b)) { b.started = true; Invoke(b, "Start", null); }
			foreach (MonoBehaviour b in all) if (b.started && Live(b)) Call(b, "FixedUpdate", null);
			foreach (MonoBehaviour b in all) if (b.started && Live(b)) Call(b, "Update", null);
			foreach (MonoBehaviour b in Behaviours(true)) if (!b.destroyed) b.StepCoroutines(false);
			foreach (MonoBehaviour b in all) if (b.started && Live(b)) Call(b, "LateUpdate", null);
			Physics.Step();
			foreach (MonoBehaviour b in Behaviours(true)) if (!b.destroyed) b.StepCoroutines(true);
			foreach (var d in destroyQueue.ToArray())
				if (d.time <= Time.time) { destroyQueue.Remove(d); d.obj.DestroyNow(); }
			PlayerPrefs.SaveIfChanged();
			keysDown.Clear();
			mouseDown = false;
			if (tapOnly) { touch = null; tapOnly = false; }
		}

		/// <summary>Runs frames of dt seconds (30 a second by default) for the given game time.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / dt));
			for (int i = 0; i < frames; i++) Step(dt);
		}

		static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static MonoBehaviour[] Behaviours(bool withDisabled = false) =>
			objects.Where(o => o.transform.parent == null).ToArray()
				.SelectMany(o => o.GetComponentsInChildren<MonoBehaviour>(false))
				.Where(b => withDisabled || b.enabled).ToArray();

		internal static void ScheduleDestroy(Object obj, float t) => destroyQueue.Add((obj, Time.time + t));

		internal static void RequestLoad(string sceneName, AsyncOperation op)
		{
			if (!scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
			pendingLoad = (sceneName, op, frameCount);
		}

		static void DoLoad(string sceneName, AsyncOperation op)
		{
			var (index, build) = scenes[sceneName];
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToArray()) go.DestroyNow();
			destroyQueue.RemoveAll(d => d.obj.destroyed);
			Console.WriteLine("[scene] " + sceneName + " loaded");
			build();
			levelLoadTime = Time.time;
			SceneManager.SetActive(new Scene(sceneName, index));
			if (op != null) { op.progress = 1f; op.isDone = true; }
		}

		internal static GameObject Prefab(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject p) && p) return p;
			if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
			p = build();
			foreach (GameObject go in p.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject)) { go.isAsset = true; objects.Remove(go); }
			return prefabs[path] = p;
		}

		/// <summary>Delivers OnTriggerEnter (enter) or OnTriggerExit to both objects, as the physics engine would.</summary>
		public static void Trigger(GameObject mover, GameObject trigger, bool enter)
		{
			// Inactive objects have no colliders in play.
			if (!mover.activeInHierarchy || !trigger.activeInHierarchy) return;
			Touch(ColliderOf(mover), ColliderOf(trigger), enter ? "OnTriggerEnter" : "OnTriggerExit");
		}

		internal static void Touch(Collider a, Collider b, string message)
		{
			b.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
			a.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
		}

		// An object the host has not given a collider gets a default one, as its mesh would have;
		// one met by hand is a trigger, so it doesn't stand in the way.
		static Collider ColliderOf(GameObject go)
		{
			Collider c = go.GetComponent<Collider>();
			if (c == null) { c = go.AddComponent<Collider>(); c.isTrigger = true; }
			return c;
		}

		/// <summary>The key reads as pressed down during the next frame.</summary>
		public static void PressKey(KeyCode key) => keysDown.Add(key);

		/// <summary>A tap at a screen point during the next frame (mouse button 0 and one touch).</summary>
		public static void Tap(Vector2 position) { mouseDown = true; touch = position; tapOnly = true; }

		/// <summary>A finger held at a screen point until released with null.</summary>
		public static void Hold(Vector2? position) { touch = position; tapOnly = false; }

		/// <summary>Calls a method by name on every behaviour of the scene, as a service's callbacks arrive.</summary>
		public static void Broadcast(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in Behaviours(true)) if (!b.destroyed) Invoke(b, methodName, value);
		}

		/// <summary>Sends OnApplicationPause to every behaviour, as the device does.</summary>
		public static void Pause(bool paused)
		{
			Broadcast("OnApplicationPause", paused);
		}

		static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static MethodInfo Find(Type type, string name, object value)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(Any | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 2).ToArray();
				if (ms.Length == 0) continue;
				return ms.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1))
					?? ms.FirstOrDefault(m => m.GetParameters().Length == 0)
					?? ms.FirstOrDefault(m => m.GetParameters().Length == 1)
					?? ms[0];
			}
			return null;
		}

		/// <summary>Calls a method by name with an optional argument; returns what it returned
		/// (an IEnumerator is not started), Done for a void method, null when there is none.</summary>
		internal static object Call(MonoBehaviour target, string name, object value)
		{
			MethodInfo m = Find(target.GetType(), name, value);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				args[i] = i == 0 && value != null ? Convert(value, ps[i].ParameterType) : Default(ps[i].ParameterType);
			object result;
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			return result ?? (m.ReturnType == typeof(void) ? Done : null);
		}

		internal static readonly object Done = new object();

		/// <summary>Delivers a message by name; true when the target has such a method.</summary>
		internal static bool Invoke(MonoBehaviour target, string name, object value)
		{
			object r = Call(target, name, value);
			if (r is IEnumerator e) target.StartCoroutine(e);
			return r != null;
		}

		static object Convert(object value, Type type)
		{
			if (type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(value, type);
			MethodInfo op = type.GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(value.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
				.FirstOrDefault(m => (m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == type && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
			return op != null ? op.Invoke(null, new[] { value }) : value;
		}

		static object Default(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;
	}
}
