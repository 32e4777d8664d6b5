// Builds what a Unity scene would hold for the given game components: each on its own root object,
// every empty serialized field of an engine type filled with a child object carrying that component
// (a GameObject, a Text, a Button, a Sprite ...), lists and arrays with `listSize` such children, and
// fields of the game's own behaviours pointed at the objects being built (or a new child when none is).
// As in Unity, the fields are filled before Awake: the roots are activated only at the end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class SceneBuilder
{
	public static int listSize = 8;

	public static void Build(params Type[] types)
	{
		List<Component> roots = new List<Component>();
		foreach (Type t in types)
		{
			GameObject go = new GameObject(t.Name);
			go.SetActive(false);
			roots.Add(go.AddComponent(t));
		}
		foreach (Component c in roots) Wire(c, roots, 0);
		foreach (Component c in roots) c.gameObject.SetActive(true);
	}

	public static T Build<T>() where T : Component
	{
		Build(typeof(T));
		return UnityEngine.Object.FindObjectsOfType<T>().Last();
	}

	static bool IsGameType(Type t) { return t.Assembly == typeof(GameData).Assembly; }

	static void Wire(Component c, List<Component> roots, int depth)
	{
		for (Type t = c.GetType(); t != null && IsGameType(t); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				if (f.IsInitOnly || f.GetValue(c) != null && !(f.GetValue(c) is IList && ((IList)f.GetValue(c)).Count == 0)) continue;
				Type ft = f.FieldType;
				if (ft.IsArray && Fillable(ft.GetElementType()))
				{
					Array a = Array.CreateInstance(ft.GetElementType(), listSize);
					for (int i = 0; i < listSize; i++) a.SetValue(Create(ft.GetElementType(), f.Name + i, c, roots, depth, true), i);
					f.SetValue(c, a);
				}
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Fillable(ft.GetGenericArguments()[0]))
				{
					IList l = (IList)Activator.CreateInstance(ft);
					for (int i = 0; i < listSize; i++) l.Add(Create(ft.GetGenericArguments()[0], f.Name + i, c, roots, depth, true));
					f.SetValue(c, l);
				}
				else if (Fillable(ft)) f.SetValue(c, Create(ft, f.Name, c, roots, depth, false));
			}
		}
	}

	static bool Fillable(Type t)
	{
		return (typeof(UnityEngine.Object).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(UnityEngine.Object)) || t == typeof(Color);
	}

	static object Create(Type t, string name, Component owner, List<Component> roots, int depth, bool inList)
	{
		if (t == typeof(Color)) return Color.white;
		if (t == typeof(GameObject)) return Child(owner.gameObject, name);
		if (typeof(Transform).IsAssignableFrom(t)) return Child(owner.gameObject, name).transform;
		if (!typeof(Component).IsAssignableFrom(t)) return Activator.CreateInstance(t, true);
		if (IsGameType(t) && !inList)
		{
			Component existing = roots.FirstOrDefault(r => t.IsInstanceOfType(r)) ?? (Component)UnityEngine.Object.FindObjectOfType(t);
			if (existing != null) return existing;
		}
		if (IsGameType(t) && depth >= 3) return null;
		Component made = Child(owner.gameObject, name).AddComponent(t);
		if (IsGameType(t)) Wire(made, roots, depth + 1);
		return made;
	}

	/// <summary>A new object under parent, in the parent's local space.</summary>
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}
}
