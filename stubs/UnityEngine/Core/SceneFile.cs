// Stand-in for Unity's scene loading: reads a scene file (one item a line, '#' comments):
//   object Path/Name [tag=T] [layer=N] [pos=x,y,z] [rot=x,y,z] [scale=x,y,z] [inactive] [prefab]
//     + TypeName field=value ...
// builds the objects, sets the components' fields/properties by reflection (values: numbers, true/false, "text",
// enum names, x,y[,z[,w]] vectors/rects/colours, @Path references, asset:Name, res:Path, [a;b;c] arrays/lists,
// [@Path:Type.Method] event listeners; a path with blanks in quotes), then runs Awake/OnEnable on the scene.
// Prefab files (Resources PATH.prefab) use the same format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class SceneFile
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		sealed class Assign { public object target; public string member; public string value; public int line; }

		// splits a line on blanks outside "quotes" and [brackets]
		internal static List<string> Tokens(string line)
		{
			var l = new List<string>(); var b = new StringBuilder();
			bool q = false; int depth = 0;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (c == '\\' && q && i + 1 < line.Length) { b.Append(c).Append(line[++i]); continue; }
				if (c == '"') q = !q;
				else if (!q && c == '[') depth++;
				else if (!q && c == ']') depth--;
				else if (!q && depth == 0 && c == '#') break;
				if (!q && depth == 0 && char.IsWhiteSpace(c)) { if (b.Length > 0) { l.Add(b.ToString()); b.Clear(); } continue; }
				b.Append(c);
			}
			if (b.Length > 0) l.Add(b.ToString());
			return l;
		}

		public static void Load(string name, string text) { Build(name, text, false); }

		// A prefab file (Resources `PATH.prefab`) in the same format: every object is a template kept out of the
		// scene; its first object is the prefab's root, and @Path references inside it point into it.
		internal static GameObject LoadPrefab(string name, string text) { return Build(name, text, true); }

		static GameObject Build(string name, string text, bool asPrefab)
		{
			var local = new Dictionary<string, GameObject>();
			var autoMade = new HashSet<GameObject>();
			var assigns = new List<Assign>();
			var made = new List<GameObject>();
			GameObject cur = null;
			int n = 0;
			Host.Suspend();
			try
			{
				foreach (var raw in text.Split('\n'))
				{
					n++;
					var tok = Tokens(raw.TrimEnd('\r'));
					if (tok.Count == 0) continue;
					if (tok[0] == "object" && tok.Count >= 2)
					{
						bool prefab = asPrefab || tok.Contains("prefab");
						cur = MakeObject(Unquote(tok[1]).TrimStart('/'), prefab, local, autoMade, made);
						foreach (var t in tok.Skip(2))
						{
							if (t == "inactive") cur.m_activeSelf = false;
							else if (t == "prefab") { }
							else
							{
								int i = t.IndexOf('=');
								if (i < 0) { Warn(name, n, "unknown word " + t); continue; }
								string k = t.Substring(0, i), v = t.Substring(i + 1);
								switch (k)
								{
									case "tag": cur.tag = Unquote(v); break;
									case "layer": cur.layer = int.Parse(v, Inv); break;
									case "pos": cur.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), null); break;
									// The rotation is written as Euler angles in degrees and
									// turned into a quaternion, whereas Unity's own scene files
									// store a local rotation as quaternion components.
									case "rot": cur.transform.localRotation = Quaternion.Euler((Vector3)Convert(v, typeof(Vector3), null)); break;
									case "scale": cur.transform.localScale = (Vector3)Convert(v, typeof(Vector3), null); break;
									default: assigns.Add(new Assign { target = cur, member = k, value = v, line = n }); break;
								}
							}
						}
					}
					else if (tok[0] == "+" && tok.Count >= 2)
					{
						if (cur == null) { Warn(name, n, "component before any object"); continue; }
						var type = Host.FindType(tok[1]);
						if (type == null || !typeof(Component).IsAssignableFrom(type)) { Warn(name, n, "unknown component type " + tok[1]); continue; }
						// a component that another one's RequireComponent added is taken by its own '+' line
						Component comp;
						try { comp = cur.m_components.FirstOrDefault(c => type.IsInstanceOfType(c) && !ClaimedBy(assigns, c)) ?? cur.AddComponent(type); }
						catch (Exception e) { Warn(name, n, tok[1] + ": " + (e.InnerException ?? e).Message); continue; }
						if (comp == null) continue;
						assigns.Add(new Assign { target = comp, member = null, line = n });
						foreach (var t in tok.Skip(2))
						{
							int i = t.IndexOf('=');
							if (i < 0) { Warn(name, n, "expected field=value: " + t); continue; }
							assigns.Add(new Assign { target = comp, member = t.Substring(0, i), value = t.Substring(i + 1), line = n });
						}
					}
					else Warn(name, n, "unknown line: " + raw.Trim());
				}
				foreach (var a in assigns)
				{
					if (a.member == null) continue;
					try { Set(a.target, a.member, a.value, local); }
					catch (Exception e) { Warn(name, a.line, a.member + "=" + a.value + ": " + (e.InnerException ?? e).Message); }
				}
			}
			finally
			{
				foreach (var g in made) if (!g.m_isAsset && g.transform.m_parent == null) Host.Refresh(g);
				Host.Resume(null);
			}
			return made.FirstOrDefault(g => g.transform.m_parent == null);
		}

		static bool ClaimedBy(List<Assign> assigns, Component c) { return assigns.Any(a => a.target == c && a.member == null); }

		static void Warn(string scene, int line, string what) { Debug.LogWarning("scene " + scene + ":" + line + ": " + what); }

		static GameObject MakeObject(string path, bool prefab, Dictionary<string, GameObject> local, HashSet<GameObject> autoMade, List<GameObject> made)
		{
			GameObject existing;
			if (local.TryGetValue(path, out existing) && autoMade.Remove(existing)) return existing;
			int i = path.LastIndexOf('/');
			GameObject parent = null;
			if (i > 0)
			{
				var pp = path.Substring(0, i);
				if (!local.TryGetValue(pp, out parent))
				{
					parent = MakeObject(pp, prefab, local, autoMade, made);
					autoMade.Add(parent);
				}
			}
			bool asset = prefab || (parent != null && parent.m_isAsset);
			var g = new GameObject(i >= 0 ? path.Substring(i + 1) : path, asset, false);
			if (parent != null) { g.transform.m_parent = parent.transform; parent.transform.m_children.Add(g.transform); }
			local[path] = g;
			made.Add(g);
			return g;
		}

		internal static string Unquote(string v)
		{
			if (v.Length >= 2 && v[0] == '"' && v[v.Length - 1] == '"')
				return v.Substring(1, v.Length - 2).Replace("\\n", "\n").Replace("\\\"", "\"").Replace("\\\\", "\\");
			return v;
		}

		// sets a field or property (any visibility, base classes included) from its text form
		internal static void Set(object target, string member, string value, Dictionary<string, GameObject> local)
		{
			for (var t = target.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(member, Flags | BindingFlags.DeclaredOnly);
				if (f != null && Listeners(f.FieldType, f.GetValue(target), value, local) is object ev) { f.SetValue(target, ev); return; }
				if (f != null) { f.SetValue(target, Convert(value, f.FieldType, local)); return; }
				var p = t.GetProperty(member, Flags | BindingFlags.DeclaredOnly);
				if (p != null && p.CanRead && Listeners(p.PropertyType, p.GetValue(target), value, local) is object pev) { if (p.CanWrite) p.SetValue(target, pev); return; }
				if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, local)); return; }
			}
			throw new MissingMemberException(target.GetType().Name + " has no field or property " + member);
		}

		// an event (a type with AddListener(delegate)) given as [@Path:Type.Method;...]: each method of that
		// component is added as a listener. Returns null when `type` is no such event.
		static object Listeners(Type type, object current, string value, Dictionary<string, GameObject> local)
		{
			var add = type.GetMethods().FirstOrDefault(m => m.Name == "AddListener" && m.GetParameters().Length == 1 && typeof(Delegate).IsAssignableFrom(m.GetParameters()[0].ParameterType));
			if (add == null || !value.StartsWith("[")) return null;
			var ev = current ?? Activator.CreateInstance(type);
			var dt = add.GetParameters()[0].ParameterType;
			foreach (var item in SplitItems(value.Substring(1, value.Length - 2)).Select(x => x.Trim()).Where(x => x.Length > 0))
			{
				int colon = item.IndexOf(':'), dot = item.LastIndexOf('.');
				if (!item.StartsWith("@") || colon < 0 || dot < colon) throw new ArgumentException("expected @Path:Type.Method, not " + item);
				var g = Ref(Unquote(item.Substring(1, colon - 1)), local);
				var ct = Host.FindType(item.Substring(colon + 1, dot - colon - 1));
				var comp = ct == null ? null : g.GetComponent(ct);
				if (comp == null) throw new ArgumentException(item + ": no such component");
				int argc = dt.GetMethod("Invoke").GetParameters().Length;
				var mi = Messages.Find(comp.GetType(), item.Substring(dot + 1), argc);
				if (mi == null) throw new ArgumentException(item + ": no such method");
				add.Invoke(ev, new object[] { Delegate.CreateDelegate(dt, comp, mi) });
			}
			return ev;
		}

		static GameObject Ref(string path, Dictionary<string, GameObject> local)
		{
			GameObject g;
			if (local != null && local.TryGetValue(path.TrimStart('/'), out g)) return g;
			g = Host.FindPath(path);
			if (g == null) throw new ArgumentException("no object " + path);
			return g;
		}

		static float[] Floats(string v) { return v.Split(',').Select(x => float.Parse(x.Trim(), Inv)).ToArray(); }

		// converts the text form of a value to `type`
		public static object Convert(string v, Type type, Dictionary<string, GameObject> local)
		{
			if (v == "null") return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(string)) return Unquote(v);
			if (type == typeof(object)) return Unquote(v);
			if (type.IsEnum) return Enum.Parse(type, v.Replace('|', ','), true);
			if (type == typeof(bool)) return bool.Parse(v);
			if (type.IsPrimitive || type == typeof(decimal)) return System.Convert.ChangeType(double.Parse(v, Inv), type, Inv);
			if (Nullable.GetUnderlyingType(type) is Type nt) return Convert(v, nt, local);
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				var et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				var inner = v.StartsWith("[") && v.EndsWith("]") ? v.Substring(1, v.Length - 2) : v;
				var items = inner.Trim().Length == 0 ? new string[0] : SplitItems(inner);
				var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
				foreach (var s in items) list.Add(Convert(s.Trim(), et, local));
				if (!type.IsArray) return list;
				var arr = Array.CreateInstance(et, list.Count);
				list.CopyTo(arr, 0);
				return arr;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (v.StartsWith("@"))
				{
					var g = Ref(Unquote(v.Substring(1)), local);
					if (type.IsAssignableFrom(typeof(GameObject))) return g;
					var c = g.GetComponent(type);
					if (c == null) throw new ArgumentException(v + " has no " + type.Name);
					return c;
				}
				// An asset:Name value gives only a blank placeholder of the member's type with
				// that name, not the asset data a Unity scene reference would load; for example,
				// asset:Stone on a Material field gives a Material made through its own
				// constructor and named Stone.
				if (v.StartsWith("asset:")) return Resources.Placeholder(type, Unquote(v.Substring(6)));
				if (v.StartsWith("res:")) return Resources.Load(Unquote(v.Substring(4)), type);
				throw new ArgumentException("expected @Path, asset:Name or res:Path for " + type.Name);
			}
			if (type == typeof(Quaternion))
			{
				var q = Floats(v);
				return q.Length == 3 ? Quaternion.Euler(q[0], q[1], q[2]) : new Quaternion(q[0], q[1], q[2], q[3]);
			}
			if (type == typeof(LayerMask)) return (LayerMask)int.Parse(v, Inv);
			if (type.IsValueType)
			{
				var fs = Floats(v);
				foreach (var ctor in type.GetConstructors())
				{
					var ps = ctor.GetParameters();
					if (ps.Length != fs.Length || !ps.All(p => p.ParameterType.IsPrimitive)) continue;
					return ctor.Invoke(ps.Select((p, i) => System.Convert.ChangeType(fs[i], p.ParameterType, Inv)).ToArray());
				}
				if (fs.Length == 3 && type.GetConstructors().Any(c => c.GetParameters().Length == 4 && c.GetParameters().All(p => p.ParameterType == typeof(float))))
					return Convert(v + ",1", type, local);
			}
			throw new ArgumentException("can't read '" + v + "' as " + type.Name);
		}

		static IEnumerable<string> SplitItems(string s)
		{
			var b = new StringBuilder(); bool q = false; int depth = 0;
			foreach (char c in s)
			{
				if (c == '"') q = !q;
				else if (!q && c == '[') depth++;
				else if (!q && c == ']') depth--;
				if (!q && depth == 0 && c == ';') { yield return b.ToString(); b.Clear(); continue; }
				b.Append(c);
			}
			yield return b.ToString();
		}
	}
}
