// Stand-in for Unity's coroutine scheduler and Invoke timers: runs each coroutine to its first yield at once, then
// resumes it in the frame phase its yield asks for (next frame, seconds, fixed step, end of frame, another
// coroutine, an AsyncOperation or a CustomYieldInstruction such as WWW).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Coroutines
	{
		internal enum Phase { Update, Fixed, EndOfFrame }
		enum Wait { Frame, Seconds, Fixed, EndOfFrame, Custom, Routine, Async, Poll }

		sealed class State
		{
			public Coroutine handle;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public Wait wait;
			public int frame;
			public float until;
			public object on;
		}

		static readonly List<State> s_running = new List<State>();

		internal static void Reset() { s_running.Clear(); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			var c = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
			if (owner == null || owner.m_destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy || owner.gameObject.m_isAsset)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner == null ? "" : owner.name) + "' is inactive!");
				c.m_done = true;
				return c;
			}
			var s = new State { handle = c };
			s.stack.Push(routine);
			s_running.Add(s);
			Advance(s);
			return c;
		}

		static void Finish(State s) { s.handle.m_done = true; s_running.Remove(s); }

		// runs the coroutine until its next yield
		static void Advance(State s)
		{
			while (true)
			{
				if (s.handle.m_done) return;
				var top = s.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Messages.Report(e, s.handle.m_owner, s.handle.m_methodName ?? "coroutine"); Finish(s); return; }
				if (s.handle.m_done) return;   // stopped from inside
				if (!moved)
				{
					s.stack.Pop();
					if (s.stack.Count == 0) { Finish(s); return; }
					continue;
				}
				var cur = top.Current;
				s.on = cur;
				switch (cur)
				{
					case null: s.wait = Wait.Frame; s.frame = Time.frameCount + 1; return;
					case WaitForSeconds w: s.wait = Wait.Seconds; s.until = Time.time + w.m_seconds; return;
					case WaitForFixedUpdate _: s.wait = Wait.Fixed; return;
					case WaitForEndOfFrame _: s.wait = Wait.EndOfFrame; return;
					case CustomYieldInstruction ci: if (!ci.keepWaiting) { s.wait = Wait.Frame; s.frame = Time.frameCount + 1; } else s.wait = Wait.Custom; return;
					case Coroutine co: if (co.m_done) { s.wait = Wait.Frame; s.frame = Time.frameCount + 1; } else s.wait = Wait.Routine; return;
					case AsyncOperation _: s.wait = Wait.Async; return;
					case IEnumerator inner: s.stack.Push(inner); continue;
					default:
						// An unrecognized yield value with an isDone property is polled each
						// Update until it reads true (a failed read also counts as true). Unity
						// instead treats any unrecognized yield value like null and resumes it the
						// next frame.
						s.wait = cur.GetType().GetProperty("isDone") != null ? Wait.Poll : Wait.Frame;
						s.frame = Time.frameCount + 1;
						return;
				}
			}
		}

		static bool Ready(State s, Phase phase)
		{
			switch (s.wait)
			{
				case Wait.Frame: return phase == Phase.Update && Time.frameCount >= s.frame;
				case Wait.Seconds: return phase == Phase.Update && Time.time >= s.until - 1e-6f;
				case Wait.Fixed: return phase == Phase.Fixed;
				case Wait.EndOfFrame: return phase == Phase.EndOfFrame;
				case Wait.Custom: return phase == Phase.Update && !((CustomYieldInstruction)s.on).keepWaiting;
				case Wait.Routine: return phase == Phase.Update && ((Coroutine)s.on).m_done;
				case Wait.Async: return phase == Phase.Update && ((AsyncOperation)s.on).isDone;
				case Wait.Poll:
					if (phase != Phase.Update) return false;
					try { return (bool)s.on.GetType().GetProperty("isDone").GetValue(s.on); } catch { return true; }
			}
			return false;
		}

		internal static void Step(Phase phase)
		{
			foreach (var s in s_running.ToArray())
			{
				if (s.handle.m_done) continue;
				var o = s.handle.m_owner;
				if (o == null || o.m_destroyed || o.gameObject == null || !o.gameObject.activeInHierarchy) { Finish(s); continue; }
				if (Ready(s, phase)) Advance(s);
			}
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var s in s_running.Where(x => x.handle.m_owner == owner && (x.handle.m_routine == routine || x.stack.Contains(routine))).ToArray()) Finish(s);
		}
		internal static void Stop(MonoBehaviour owner, Coroutine c)
		{
			foreach (var s in s_running.Where(x => x.handle == c).ToArray()) Finish(s);
		}
		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (var s in s_running.Where(x => x.handle.m_owner == owner && x.handle.m_methodName == methodName).ToArray()) Finish(s);
		}
		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (var s in s_running.Where(x => x.handle.m_owner == owner).ToArray()) Finish(s);
		}
		internal static void StopAll(GameObject g)
		{
			foreach (var s in s_running.Where(x => x.handle.m_owner != null && x.handle.m_owner.m_gameObject == g).ToArray()) Finish(s);
		}
		internal static void Sweep()
		{
			foreach (var s in s_running.Where(x => x.handle.m_owner == null || x.handle.m_owner.m_destroyed).ToArray()) Finish(s);
		}
	}

	internal static class Invokes
	{
		sealed class Entry { public MonoBehaviour owner; public string name; public float at; public float repeat; }
		static readonly List<Entry> s_list = new List<Entry>();

		internal static void Reset() { s_list.Clear(); }
		internal static void Add(MonoBehaviour owner, string name, float time, float repeat)
		{
			if (Messages.Find(owner.GetType(), name, 0) == null) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called."); return; }
			s_list.Add(new Entry { owner = owner, name = name, at = Time.time + Math.Max(0f, time), repeat = repeat });
		}
		internal static void Cancel(MonoBehaviour owner, string name) { s_list.RemoveAll(e => e.owner == owner && (name == null || e.name == name)); }
		internal static bool IsInvoking(MonoBehaviour owner, string name) { return s_list.Any(e => e.owner == owner && (name == null || e.name == name)); }
		internal static void Sweep() { s_list.RemoveAll(e => e.owner == null || e.owner.m_destroyed); }

		internal static void Step()
		{
			foreach (var e in s_list.OrderBy(x => x.at).ToArray())
			{
				if (!s_list.Contains(e)) continue;
				if (e.owner.m_destroyed) { s_list.Remove(e); continue; }
				if (e.at > Time.time + 1e-6f || !e.owner.gameObject.activeInHierarchy) continue;
				if (e.repeat > 0f) e.at += e.repeat; else s_list.Remove(e);
				Messages.Call(e.owner, e.name);
			}
		}
	}
}
