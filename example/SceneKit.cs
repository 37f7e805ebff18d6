// The host's toolkit for a scene's objects, as Unity's scene file would hold them: objects are made inactive,
// their components' fields are set, unassigned references get blank placeholders, then the scene wakes up at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class SceneKit
{
	static readonly List<(GameObject go, bool active)> roots = new List<(GameObject, bool)>();

	/// A scene object; a root object stays asleep until Wake().
	public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent == null) { go.SetActive(false); roots.Add((go, active)); }
		else { go.transform.SetParent(parent.transform, false); if (!active) go.SetActive(false); }
		if (tag != null) go.tag = tag;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// A scene object with one component of type T, which it returns.
	public static T Add<T>(string name, GameObject parent = null, string tag = null, bool active = true) where T : Component
	{
		return Obj(name, parent, tag, active).AddComponent<T>();
	}

	/// A UI button on its own object, whose onClick runs the action (as wired in the inspector).
	public static Button Button(string name, GameObject parent, Action onClick, bool active = true)
	{
		var b = Add<Button>(name, parent, null, active);
		b.onClick.AddListener(() => onClick());
		return b;
	}

	/// A UI text on its own object.
	public static Text Text(string name, GameObject parent, string text = "", bool active = true)
	{
		var t = Add<Text>(name, parent, null, active);
		t.text = text;
		return t;
	}

	/// A prefab asset: a live copy comes from Instantiate only.
	public static GameObject Prefab(GameObject root)
	{
		roots.RemoveAll(r => r.go == root);
		Fill(root);
		EngineHost.Prefab(root);
		root.SetActive(true);
		return root;
	}

	/// Gives every unassigned field its blank placeholder, then wakes the scene's root objects in order.
	public static void Wake()
	{
		var now = new List<(GameObject go, bool active)>(roots);
		roots.Clear();
		foreach (var r in now) Fill(r.go);
		foreach (var r in now) r.go.SetActive(r.active);
	}

	// What Unity's serializer leaves in a field the scene didn't set: empty strings, arrays and lists, new
	// serializable objects; here also a blank placeholder for an unassigned engine object (art, sound, UI),
	// while an unassigned game script stays null.
	static void Fill(GameObject go)
	{
		foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized && IsNull(f.GetValue(c)))
					{
						object v = Blank(f.FieldType, f.Name, go);
						if (v != null) f.SetValue(c, v);
					}
		foreach (Transform child in go.transform) Fill(child.gameObject);
	}

	static bool IsNull(object v) { return v == null || (v is UnityEngine.Object o && o == null); }

	static object Blank(Type type, string name, GameObject owner)
	{
		if (type == typeof(string)) return "";
		if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
		if (type == typeof(GameObject)) return Obj(name, owner);
		if (type == typeof(Transform)) return Obj(name, owner).transform;
		if (typeof(Component).IsAssignableFrom(type))
			return type.IsAbstract || type.Assembly != typeof(Component).Assembly ? null : Obj(name, owner).AddComponent(type);
		if (typeof(UnityEngine.Object).IsAssignableFrom(type))
		{
			var asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
		if (typeof(IList).IsAssignableFrom(type) || (type.IsClass && type.IsSerializable && type.GetConstructor(Type.EmptyTypes) != null))
			return Activator.CreateInstance(type);
		return null;
	}
}
