// Stand-in for UnityEngine.Object (Unity engine): a destroyed object compares equal to null,
// Instantiate clones a GameObject hierarchy with its components, Destroy and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public override bool Equals(object other) => other is Object o ? this == o : (other == null && destroyed);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			// An Object that is neither a GameObject nor a Component makes this cast throw here,
			// where Unity clones such assets.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = CloneHierarchy(source);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.ActivateTree();
			if (original is GameObject) return clone;
			return clone.GetComponent(original.GetType());
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
			=> (T)Instantiate((Object)original, position, rotation);

		public static void Destroy(Object obj) => Destroy(obj, 0f);

		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		internal virtual void DestroyNow() { destroyed = true; }

		// Clones the hierarchy of source; fields that point into the source hierarchy point to the
		// matching parts of the clone.
		static GameObject CloneHierarchy(GameObject source)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneObject(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Value is Component c && !(c is Transform)) RemapFields(c, map);
			return root;
		}

		static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, true);
			go.tag = source.tag;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var copy = (Component)c.MemberwiseClone();
				copy.ResetForClone(go);
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToArray())
				CloneObject(child.gameObject, go.transform, map);
			return go;
		}

		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
					else if (v is Array a && !(v is string))
					{
						Array copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
						f.SetValue(c, copy);
					}
					else if (v is IList list && v.GetType().IsGenericType)
					{
						var copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) copy.Add(e is Object o2 && map.TryGetValue(o2, out Object m2) ? m2 : e);
						f.SetValue(c, copy);
					}
				}
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is dropped, so nothing adds it here, whereas Unity adds the required
		/// component when the class is added.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}
