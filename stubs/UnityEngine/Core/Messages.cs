// Stand-in for Unity's message dispatch: methods found by name on the most derived type (public or not, base
// classes included), SendMessage, and component lookups (GetComponent*).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<string, MethodInfo> s_cache = new Dictionary<string, MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// argCount: 0 or 1 for an exact count, -1 for any of 0/1
		internal static MethodInfo Find(Type type, string name, int argCount)
		{
			var key = type.AssemblyQualifiedName + ":" + name + ":" + argCount;
			MethodInfo m;
			if (s_cache.TryGetValue(key, out m)) return m;
			m = null;
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				m = t.GetMethods(Flags).Where(x => x.Name == name && !x.IsGenericMethodDefinition
						&& (argCount < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == argCount))
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				if (m != null) break;
			}
			s_cache[key] = m;
			return m;
		}

		static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		// Calls a message by name; an IEnumerator result on a MonoBehaviour runs as a coroutine. An exception is
		// logged, as Unity does, and the frame goes on. Returns whether the receiver had the method.
		internal static bool Call(object target, string name) { return Invoke(target, Find(target.GetType(), name, 0), null, false); }
		internal static bool Call(object target, string name, object arg)
		{
			var m = Find(target.GetType(), name, 1);
			if (m != null && (arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) return Invoke(target, m, arg, true);
			return Invoke(target, Find(target.GetType(), name, 0), null, false);
		}

		internal static bool Invoke(object target, MethodInfo m, object arg, bool hasArg)
		{
			if (m == null) return false;
			object r;
			try
			{
				var ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { hasArg ? Coerce(arg, ps[0].ParameterType) : Default(ps[0].ParameterType) };
				r = m.Invoke(target, args);
			}
			catch (TargetInvocationException e) { Report(e.InnerException ?? e, target, m.Name); return true; }
			catch (ArgumentException e) { Report(e, target, m.Name); return true; }
			if (r is IEnumerator en && target is MonoBehaviour mb) Coroutines.Start(mb, en, m.Name);
			return true;
		}

		static object Coerce(object arg, Type t)
		{
			if (arg == null) return Default(t);
			if (t.IsInstanceOfType(arg)) return arg;
			try { return Convert.ChangeType(arg, t, System.Globalization.CultureInfo.InvariantCulture); } catch { return arg; }
		}

		static readonly Dictionary<string, int> s_reported = new Dictionary<string, int>();
		internal static void ResetReports() { s_reported.Clear(); }
		// logs an exception of a script; the same one (type, message, place) is logged 3 times, then counted silently
		internal static void Report(Exception e, object target, string method)
		{
			var key = e.GetType().Name + e.Message + target.GetType().FullName + method;
			int n; s_reported.TryGetValue(key, out n); s_reported[key] = ++n;
			// Unity logs every exception a script throws. This stub only counts the fourth and
			// later repeats of the same type, message, class and method, until ResetReports clears
			// the counts.
			if (n > 3) return;
			var st = (e.StackTrace ?? "").Split('\n').Select(x => x.Trim()).FirstOrDefault(x => x.Length > 0) ?? "";
			Host.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " (in " + target.GetType().Name + "." + method + ") " + st + (n == 3 ? " [repeats not logged]" : ""));
		}

		static bool SendTo(GameObject g, string name, object value, bool hasValue)
		{
			bool any = false;
			if (g == null || g.m_destroyed || !g.activeInHierarchy) return false;
			foreach (var c in g.m_components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_destroyed) continue;
				any |= hasValue ? Call(c, name, value) : Invoke(c, Find(c.GetType(), name, -1), null, false);
			}
			return any;
		}
		static void Missing(bool any, string name, SendMessageOptions o, GameObject g)
		{
			if (!any && o == SendMessageOptions.RequireReceiver && g != null && g.activeInHierarchy)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		internal static void Send(GameObject g, string name, object value, bool hasValue, SendMessageOptions o) { Missing(SendTo(g, name, value, hasValue), name, o, g); }
	}

	internal static class Lookup
	{
		internal static IEnumerable<Component> All(GameObject g, Type type, bool _)
		{
			if (g == null || type == null) return Enumerable.Empty<Component>();
			return g.m_components.Where(c => !c.m_destroyed && type.IsInstanceOfType(c)).ToArray();
		}
		internal static Component First(GameObject g, Type type, bool _) { return All(g, type, true).FirstOrDefault(); }
		internal static IEnumerable<Component> InChildren(GameObject g, Type type, bool includeInactive)
		{
			var l = new List<Component>();
			foreach (var t in g.transform.Walk())
				if (includeInactive || t.gameObject.activeInHierarchy) l.AddRange(All(t.gameObject, type, true));
			return l;
		}
		internal static IEnumerable<Component> InParent(GameObject g, Type type, bool includeInactive)
		{
			var l = new List<Component>();
			for (var t = g.transform; t != null; t = t.m_parent)
				if (includeInactive || t.gameObject.activeInHierarchy) l.AddRange(All(t.gameObject, type, true));
			return l;
		}
	}
}
