// Part of the stand-in of the Unity engine: coroutines, yield instructions and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; } = true;
		/// <summary>
		/// This progress is always 0 or 1, while Unity reports fractional progress while a load is
		/// under way.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		/// <summary>
		/// allowSceneActivation is stored but never read here, so setting it to false does not hold
		/// a load back as Unity does, where progress stops at 0.9 and isDone stays false.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object wait;          // what the routine yielded last
		internal int waitFrame;        // frame of that yield
		internal float waitUntil;      // game time for WaitForSeconds
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
	}

	// Runs every coroutine; the phases are called by EngineHost.Step.
	static class Coroutines
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, Coroutine waiter)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			running.Add(co);
			if (waiter != null) co.waiters.Add(waiter);
			Advance(co);
			return co;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in running.ToArray())
				if (co.owner == (object)owner && match(co)) co.done = true;
			running.RemoveAll(c => c.done);
		}

		internal static void StopOn(GameObject go)
		{
			foreach (Coroutine co in running)
				if (co.owner.gameObject == (object)go) co.done = true;
			running.RemoveAll(c => c.done);
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (co.done) return;
			if (!more) { Finish(co); return; }
			object y = co.routine.Current;
			co.wait = y;
			co.waitFrame = Time.frameCount;
			if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
			else if (y is IEnumerator nested) co.wait = Start(co.owner, nested, co);
			else if (y is Coroutine inner && !inner.done) inner.waiters.Add(co);
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			running.Remove(co);
			foreach (Coroutine w in co.waiters)
				if (!w.done && w.wait == co) Advance(w);
		}

		// kind: 0 = the Update phase (null, WaitForSeconds, anything else), 1 = WaitForFixedUpdate, 2 = WaitForEndOfFrame
		internal static void Run(int kind)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { Stop(co.owner, c => true); continue; }
				object y = co.wait;
				bool ready;
				if (y is WaitForFixedUpdate) ready = kind == 1;
				else if (y is WaitForEndOfFrame) ready = kind == 2;
				else if (y is Coroutine inner) ready = kind == 0 && inner.done;
				else if (y is AsyncOperation op) ready = kind == 0 && op.isDone;
				else ready = kind == 0 && Time.frameCount > co.waitFrame && (!(y is WaitForSeconds) || Time.time >= co.waitUntil);
				if (ready) Advance(co);
			}
		}
	}

	// Invoke / InvokeRepeating timers on game time.
	static class Invokes
	{
		class Entry { public MonoBehaviour owner; public string name; public float due, rate; }
		static readonly List<Entry> entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string name, float delay, float rate)
		{
			entries.Add(new Entry { owner = owner, name = name, due = Time.time + delay, rate = rate });
		}
		internal static void Cancel(MonoBehaviour owner, string name)
		{
			entries.RemoveAll(e => e.owner == (object)owner && (name == null || e.name == name));
		}
		internal static bool Any(MonoBehaviour owner, string name)
		{
			return entries.Exists(e => e.owner == (object)owner && (name == null || e.name == name));
		}
		internal static void Clear() { entries.Clear(); }

		internal static void Run()
		{
			foreach (Entry e in entries.ToArray())
			{
				if (!entries.Contains(e)) continue;
				if (e.owner.destroyed) { entries.Remove(e); continue; }
				if (Time.time < e.due) continue;
				if (e.rate > 0f) e.due += e.rate; else entries.Remove(e);
				MethodInfo m = Messages.FindMethod(e.owner.GetType(), e.name, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
				else Messages.Call(e.owner, m, null);
			}
		}
	}
}
