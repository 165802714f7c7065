// Stand-in for UnityEngine.GameObject and Component (Unity engine): active state, tag, name,
// components, GetComponent(InChildren), AddComponent, Find, FindGameObjectWithTag, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool isAsset;
		/// <summary>
		/// Any string is accepted, unlike Unity, which throws when the tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			// Every object gets a RectTransform, unlike Unity, where only UI objects have one and
			// all others have a plain Transform.
			transform = new RectTransform();
			transform.Attach(this);
			components.Add(transform);
			if (inScene) Engine.objects.Add(this);
			else isAsset = true;
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelf) return false;
				return !destroyed && !isAsset;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Engine.Switched(this);
			if (value) ActivateTree();
			else foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(true)) b.StopAllCoroutines();
		}

		// Awakes the behaviours of an active hierarchy, as Unity does when an object is loaded,
		// instantiated or activated.
		internal void ActivateTree()
		{
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(false)) b.AwakeOnce();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (c is MonoBehaviour b && activeInHierarchy) b.AwakeOnce();
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (go.destroyed || (!includeInactive && !go.activeSelf)) return;
			foreach (Component c in go.components) if (c is T t && !c.destroyed) list.Add(t);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, list, includeInactive);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				GameObject root = Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.transform.parent == null && o.name == parts[0]);
				Transform t = root?.transform.Find(parts[1]);
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}

		/// <summary>
		/// An undefined tag finds nothing here (null, or an empty array for the plural form), while
		/// Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// Unity sends no messages to inactive objects.
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				received |= Engine.Invoke(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			destroyed = true;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToArray()) c.DestroyNow();
			transform.SetParent(null);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner?.transform;
		public string tag { get => owner.tag; set => owner.tag = value; }

		internal void Attach(GameObject go) { owner = go; }
		public override string name { get => owner?.name; set { if (owner != null) owner.name = value; } }
		internal virtual void ResetForClone(GameObject go) { Attach(go); destroyed = false; }

		public T GetComponent<T>() => owner.GetComponent<T>();
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);

		public void SendMessage(string methodName) => owner.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => owner.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);

		internal override void DestroyNow()
		{
			if (this is Transform && !owner.destroyed) { owner.DestroyNow(); return; }
			destroyed = true;
			if (this is MonoBehaviour b) b.StopAllCoroutines();
			owner.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}
}
