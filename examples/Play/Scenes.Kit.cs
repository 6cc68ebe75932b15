/*
 * Helpers that build the scene by slash-separated path: Go makes or finds the object through
 * Host.Create, Add reuses a component already on it or adds one, and Label, Btn and Set build on
 * these. Prefab makes a fresh object with the given components and registers it through
 * Host.MakePrefab.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	public static GameObject Go(string path, bool active = true)
	{
		return Host.Create(path, active);
	}

	public static T Add<T>(string path) where T : Component
	{
		GameObject go = Go(path);
		T c = go.GetComponent<T>();
		// Calling Add twice on one path gives back the same component.
		return c != null ? c : go.AddComponent<T>();
	}

	public static Text Label(string path, string value = "")
	{
		Text t = Add<Text>(path);
		t.text = value;
		return t;
	}

	public static Button Btn(string path, UnityAction onClick = null)
	{
		Button b = Add<Button>(path);
		if (onClick != null)
		{
			b.onClick.AddListener(onClick);
		}
		return b;
	}

	public static void Set(object target, string field, object value)
	{
		Host.SetField(target, field, value);
	}

	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components)
		{
			go.AddComponent(t);
		}
		// Returns the object it built, not the value MakePrefab returns.
		Host.MakePrefab(go);
		return go;
	}
}
