// Part of the stand-in of the Unity engine: calling script methods by name (life cycle, SendMessage, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		// Every method of that name (public or private, base classes included), most derived first.
		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && !m.IsGenericMethodDefinition
						&& !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition() && SameParams(o, m)))
						list.Add(m);
			return cache[(type, name)] = list.ToArray();
		}
		static bool SameParams(MethodInfo a, MethodInfo b)
		{
			ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
			return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
		}

		internal static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			return Array.Find(Methods(type, name), m => m.GetParameters().Length == paramCount);
		}

		// Calls the method as Unity does: exceptions are logged, an IEnumerator result runs as a coroutine.
		internal static object Call(Component target, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
			// Any method that returns an IEnumerator is started as a coroutine here, including
			// per-frame messages such as Update, which Unity refuses to run as coroutines.
			if (result is IEnumerator routine && target is MonoBehaviour mb) return mb.StartCoroutine(routine);
			return result;
		}

		// A life-cycle message (Awake, Start, Update...) with no parameters.
		internal static void Life(Component target, string name)
		{
			MethodInfo m = FindMethod(target.GetType(), name, 0);
			if (m != null) Call(target, m, null);
		}

		internal static void Send(IList<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.destroyed) continue;
					MethodInfo[] methods = Methods(c.GetType(), name);
					if (methods.Length == 0) continue;
					received = true;
					MethodInfo m = Array.Find(methods, x => x.GetParameters().Length == 1 && Fits(value, x.GetParameters()[0].ParameterType))
						?? Array.Find(methods, x => x.GetParameters().Length == 0);
					if (m == null)
					{
						ParameterInfo[] ps = methods[0].GetParameters();
						Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + "\nCalling function " + name + " with " + (value == null
							? "no parameters but the function requires " + ps.Length : ps.Length == 1
							? "an argument of type " + value.GetType().Name + " but the function requires " + ps[0].ParameterType.Name
							: "1 parameter but the function requires " + ps.Length) + ".");
						continue;
					}
					Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static bool Fits(object value, Type type)
		{
			return value == null ? !type.IsValueType || Nullable.GetUnderlyingType(type) != null : type.IsInstanceOfType(value);
		}
	}
}
