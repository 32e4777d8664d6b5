// Scene objects for the screens' tests: a component on its own object with its engine-type fields
// (Text, Image, Button, GameObject, Transform ...) filled by Wire with child objects, as a scene holds
// them, woken once wired.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class SceneObjects
{
	/// <summary>A list entry the panel shows and hides together with its parent.</summary>
	public static T InGroup<T>() where T : Component
	{
		T c = Obj<T>();
		c.transform.SetParent(new GameObject("entry").transform);
		return c;
	}

	public static T Prefab<T>() where T : Component
	{
		T c = Obj<T>();
		c.gameObject.SetActive(false);
		return c;
	}

	public static T Obj<T>(int n = 3, bool enabled = true) where T : Component
	{
		return (T)Obj(typeof(T), n, enabled);
	}

	/// <summary>A scene object with the component, its engine-type fields filled (n entries for arrays
	/// and lists), woken once wired; a disabled one only serves its fields and instance.</summary>
	public static Component Obj(Type type, int n, bool enabled)
	{
		GameObject go = new GameObject(type.Name);
		go.SetActive(false);
		Component c = Wire(go.AddComponent(type), n);
		go.SetActive(true);
		if (!enabled) ((Behaviour)c).enabled = false;
		return c;
	}

	public static T Wire<T>(T c, int n) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			object value = f.GetValue(c);
			if (t.IsArray && Leaf(t.GetElementType()) && (value == null || ((Array)value).Length == 0))
			{
				Array a = Array.CreateInstance(t.GetElementType(), n);
				for (int i = 0; i < n; i++) a.SetValue(Child(c, t.GetElementType(), f.Name + i), i);
				f.SetValue(c, a);
			}
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Leaf(t.GetGenericArguments()[0]) && value != null && ((IList)value).Count == 0)
			{
				for (int i = 0; i < n; i++) ((IList)value).Add(Child(c, t.GetGenericArguments()[0], f.Name + i));
			}
			else if (Leaf(t) && (value == null || (value is UnityEngine.Object o && o == null)))
			{
				f.SetValue(c, Child(c, t, f.Name));
			}
		}
		return c;
	}

	public static bool Leaf(Type t)
	{
		return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly
			&& (!t.IsAbstract || t == typeof(Graphic)));
	}

	public static object Child(Component parent, Type t, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		if (t == typeof(GameObject)) return go;
		if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
		Component c = go.AddComponent(t == typeof(Graphic) ? typeof(Image) : t);
		if (c is Selectable) go.AddComponent<Image>();
		return c;
	}
}
