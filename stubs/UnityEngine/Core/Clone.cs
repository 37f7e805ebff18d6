// Part of the stand-in of the Unity engine: what Object.Instantiate does (copy a hierarchy, remap inner references).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy = original.Copy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CopyTree(src, map);
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			clone.name = src.name + "(Clone)";
			Transform t = clone.transform;
			if (pos == null) { t.position = src.transform.position; t.rotation = src.transform.rotation; t.localScale = src.transform.localScale; }
			if (parent != null) t.SetParent(parent, worldStays);
			if (pos != null) { t.position = pos.Value; t.rotation = rot.Value; }
			EngineHost.SyncTree(clone);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, src.transform.GetType(), true) { tag = src.tag, layer = src.layer };
			go.activeSelfField = src.activeSelfField;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = EngineHost.CreateComponent(go, c.GetType());
			foreach (Transform child in src.transform)
				CopyTree(child.gameObject, map).transform.SetParentSilently(go.transform);
			return go;
		}

		// All instance fields of the script and stand-in types above the engine's own base classes.
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).enabledField = b.enabledField;
			// Every declared field is copied, private and non-serialized ones too, whereas Unity's
			// Instantiate copies only serialized fields and leaves the others as a new instance
			// starts.
			for (Type t = src.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
					f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Object) return value;
			Type type = value.GetType();
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				if (!type.GetElementType().IsPrimitive)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				var dict = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in (IDictionary)value) dict[Remap(e.Key, map)] = Remap(e.Value, map);
				return dict;
			}
			// A [Serializable] class or struct of the game or a stand-in is copied by value, as Unity's serializer does.
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !(value is Delegate))
			{
				object copy = RuntimeHelpers.GetUninitializedObject(type);
				if (!type.IsValueType) map[value] = copy;
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Flags))
						f.SetValue(copy, Remap(f.GetValue(value), map));
				return copy;
			}
			// Any other object, such as an instance of a class without [Serializable], is shared
			// with the original, whereas Unity would not carry such a field over to the clone.
			return value;
		}
	}
}
