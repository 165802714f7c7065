// Plays the part of the engine's scene files: makes the objects of a scene and fills each
// script's inspector fields the way a saved scene would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Builder
{
	/// <summary>A scene object holding the given components.</summary>
	public static GameObject Obj(string name, params Type[] components)
	{
		var go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

	/// <summary>The scene's "Main Camera" with the given scripts.</summary>
	public static GameObject MainCamera(params Type[] scripts)
	{
		GameObject cam = Obj("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		foreach (Type t in scripts) cam.AddComponent(t);
		return cam;
	}

	/// <summary>The first object of the scene holding a T.</summary>
	public static T Find<T>() where T : Component => (T)Find(typeof(T));

	public static Component Find(Type t) => All(t).FirstOrDefault();

	/// <summary>Every object of the scene holding a t, first built first.</summary>
	public static IEnumerable<Component> All(Type t) =>
		Engine.objects.Where(o => !o.destroyed && !o.isAsset).Select(o => o.GetComponent(t)).Where(c => c != null);

	/// <summary>A type of the game's own scripts by name.</summary>
	public static Type ScriptType(string name) => typeof(MainMenu).Assembly.GetType(name);

	/// <summary>Fills the empty inspector fields of every script in the scene.</summary>
	public static void FillAll()
	{
		foreach (MonoBehaviour b in Engine.objects.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray()) Fill(b);
	}

	static bool IsGameScript(Type t) => typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly == typeof(MainMenu).Assembly && t.Namespace == null;

	/// <summary>Fields typed as a game script get that script's object in the scene; arrays of UI
	/// objects get blank UI objects (the "window" arrays: the first open, the others closed);
	/// single UI widgets, sounds and particles get a blank object; other arrays and lists start
	/// empty, as Unity serializes them. Other fields are left to the scene's builder.</summary>
	public static void Fill(MonoBehaviour b)
	{
		foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			object v = f.GetValue(b);
			Type t = f.FieldType;
			if (v != null && !(v is UnityEngine.Object o && !o)) continue;
			if (IsGameScript(t)) { Component c = Find(t); if (c != null) f.SetValue(b, c); continue; }
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(b, Activator.CreateInstance(t)); continue; }
			if (t.IsArray && v == null)
			{
				Type e = t.GetElementType();
				int n = typeof(Component).IsAssignableFrom(e) || e == typeof(GameObject) ? 100 : 0;
				if (e == typeof(AudioClip)) n = 8;
				if (n == 0) { f.SetValue(b, Array.CreateInstance(e, 0)); continue; }
				Array a = Array.CreateInstance(e, n);
				var root = new GameObject(b.GetType().Name + "." + f.Name);
				bool windows = f.Name.ToLower().Contains("window");
				for (int i = 0; i < n; i++)
				{
					object item;
					if (e == typeof(AudioClip)) item = new AudioClip { name = f.Name + "_" + i };
					else
					{
						var go = new GameObject(f.Name + "_" + i);
						go.transform.SetParent(root.transform);
						if (windows && i > 0) go.activeSelf = false;
						item = e == typeof(GameObject) ? go : e == typeof(Transform) ? go.transform : (object)go.AddComponent(e);
					}
					a.SetValue(item, i);
				}
				f.SetValue(b, a);
				continue;
			}
			if (typeof(Component).IsAssignableFrom(t) && t != typeof(Transform) && !typeof(Collider).IsAssignableFrom(t))
			{
				Component own = b.GetComponent(t);
				f.SetValue(b, own ?? new GameObject(b.GetType().Name + "." + f.Name).AddComponent(t));
			}
		}
	}
}
