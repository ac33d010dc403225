// Stand-in for Unity's JsonUtility: ToJson writes an object's serialized fields (public ones, and non-public ones
// marked [SerializeField]; not [NonSerialized]) as JSON, nesting [Serializable] classes, arrays and lists.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static string ToJson(object obj)
		{
			if (obj == null) return "";
			StringBuilder sb = new StringBuilder();
			WriteObject(sb, obj);
			return sb.ToString();
		}

		private static void WriteObject(StringBuilder sb, object obj)
		{
			sb.Append('{');
			bool first = true;
			for (Type t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				if (t.Assembly == typeof(JsonUtility).Assembly) break; // the stand-in's own base classes carry no serialized fields
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!first) sb.Append(',');
					first = false;
					WriteString(sb, f.Name);
					sb.Append(':');
					WriteValue(sb, f.GetValue(obj));
				}
			}
			sb.Append('}');
		}

		private static void WriteValue(StringBuilder sb, object v)
		{
			switch (v)
			{
				case null: sb.Append("null"); break;
				case string s: WriteString(sb, s); break;
				case bool b: sb.Append(b ? "true" : "false"); break;
				case Enum e: sb.Append(Convert.ToInt64(e, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)); break;
				case float f: sb.Append(f.ToString("R", CultureInfo.InvariantCulture)); break;
				case double d: sb.Append(d.ToString("R", CultureInfo.InvariantCulture)); break;
				case char c: WriteString(sb, c.ToString()); break;
				case IConvertible n when v.GetType().IsPrimitive || v is decimal: sb.Append(n.ToString(CultureInfo.InvariantCulture)); break;
				case IList list:
					sb.Append('[');
					for (int i = 0; i < list.Count; i++) { if (i > 0) sb.Append(','); WriteValue(sb, list[i]); }
					sb.Append(']');
					break;
				// Any other object is written as a nested object whether or not its class is
				// marked [Serializable], unlike Unity, which leaves out fields whose class lacks
				// that mark.
				default: WriteObject(sb, v); break;
			}
		}

		private static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}
	}
}
