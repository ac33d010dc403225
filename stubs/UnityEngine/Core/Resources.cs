// Stand-in for Unity's Resources and TextAsset: Load(path) reads path.txt/.xml/.json/.csv/.bytes from the
// --resources folders as a TextAsset; anything else is a blank placeholder of the asked type named after the path
// (a GameObject is an empty template kept out of the scene; an untyped Load guesses the type, see Guess). The same path and type give the same object.
// A GameObject with a non-empty PATH.prefab file (the scene-file format, see SceneFile) is that prefab, as a template.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string m_text;
		byte[] m_bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_text = text ?? ""; }
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }
		public string text { get { return m_text ?? (m_text = Encoding.UTF8.GetString(StripBom(m_bytes))); } }
		public byte[] bytes { get { return m_bytes ?? Encoding.UTF8.GetBytes(m_text); } }
		static byte[] StripBom(byte[] b) { return b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? b.Skip(3).ToArray() : b; }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly string[] TextExt = { ".txt", ".xml", ".json", ".csv", ".bytes", ".html", ".htm", ".yaml" };
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		internal static void Reset() { s_cache.Clear(); }

		internal static string FindTextFile(string path) { return FindFile(path, TextExt); }
		static string FindFile(string path, params string[] exts)
		{
			foreach (var dir in Host.ResourceDirs)
				foreach (var ext in exts)
				{
					var f = Path.Combine(dir, path + ext);
					if (File.Exists(f)) return f;
				}
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			var type = systemTypeInstance ?? typeof(Object);
			var key = path + "|" + type.FullName;
			Object o;
			if (s_cache.TryGetValue(key, out o) && o) return o;
			var file = FindTextFile(path);
			if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
				o = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			else if (file == null || type != typeof(TextAsset))
			{
				var asked = type == typeof(Object) ? Guess(path) : type;
				var prefab = asked == typeof(GameObject) ? FindFile(path, ".prefab") : null;
				var text = prefab != null ? File.ReadAllText(prefab) : "";
				o = text.Trim().Length > 0 ? SceneFile.LoadPrefab(path, text) : Placeholder(asked, Path.GetFileName(path));
				if (o != null) o.name = Path.GetFileName(path);
			}
			if (o != null) s_cache[key] = o;
			return o;
		}

		static readonly Dictionary<string, string> ExtType = new Dictionary<string, string>
		{
			{ ".mat", "Material" }, { ".png", "Texture2D" }, { ".jpg", "Texture2D" }, { ".jpeg", "Texture2D" }, { ".tga", "Texture2D" },
			{ ".psd", "Texture2D" }, { ".wav", "AudioClip" }, { ".mp3", "AudioClip" }, { ".ogg", "AudioClip" }, { ".prefab", "GameObject" },
			{ ".anim", "AnimationClip" }, { ".shader", "Shader" }, { ".ttf", "Font" },
		};
		// the asset type of an untyped Load: a file's extension under a --resources folder (an empty file is enough),
		// else the path's words (a Materials folder or a ...Mat name is a Material, a Sounds folder an AudioClip),
		// else a GameObject template
		static Type Guess(string path)
		{
			foreach (var dir in Host.ResourceDirs)
			{
				var d = Path.GetDirectoryName(Path.Combine(dir, path));
				if (!Directory.Exists(d)) continue;
				foreach (var f in Directory.GetFiles(d, Path.GetFileName(path) + ".*"))
				{
					string n;
					if (ExtType.TryGetValue(Path.GetExtension(f).ToLowerInvariant(), out n))
						return n == "GameObject" ? typeof(GameObject) : Host.FindType("UnityEngine." + n) ?? typeof(GameObject);
				}
			}
			var p = path.ToLowerInvariant();
			if (p.Contains("materials/") || p.StartsWith("motioncomics/") || p.EndsWith("mat"))
				return Host.FindType("UnityEngine.Material") ?? typeof(GameObject);
			if (p.Contains("sounds/") || p.Contains("audio/") || p.Contains("music/"))
				return Host.FindType("UnityEngine.AudioClip") ?? typeof(GameObject);
			return typeof(GameObject);
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var l = new List<Object>();
			foreach (var dir in Host.ResourceDirs)
			{
				var d = Path.Combine(dir, path);
				if (!Directory.Exists(d)) continue;
				foreach (var f in Directory.GetFiles(d).OrderBy(x => x, StringComparer.Ordinal))
				{
					if (f.EndsWith(".meta")) continue;
					var rel = path.TrimEnd('/') + "/" + Path.GetFileNameWithoutExtension(f);
					var o = Load(rel, systemTypeInstance);
					if (o != null && systemTypeInstance.IsInstanceOfType(o)) l.Add(o);
				}
			}
			return l.ToArray();
		}


		// A blank object of `type` named `name`: a GameObject template (out of the scene), a template holding a
		// component of a component type, or an instance made through the type's own constructor.
		public static Object Placeholder(Type type, string name)
		{
			if (type == typeof(GameObject)) return new GameObject(name, true, false);
			if (typeof(Component).IsAssignableFrom(type))
			{
				var g = new GameObject(name, true, typeof(RectTransform).IsAssignableFrom(type));
				return g.AddComponent(type);
			}
			var o = Create(type) as Object;
			if (o != null) o.name = name;
			return o;
		}

		internal static object Create(Type type)
		{
			if (type.IsAbstract || type.IsInterface) return null;
			try
			{
				var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (ctor != null) return ctor.Invoke(null);
				foreach (var c in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(c => c.GetParameters().Length))
				{
					var args = c.GetParameters().Select(p => p.ParameterType == typeof(int) ? (object)2
						: p.ParameterType == typeof(string) ? "" : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
					try { return c.Invoke(args); } catch { }
				}
			}
			catch (TargetInvocationException) { }
			return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
		}
	}
}

namespace UnityEngine
{
	// blank placeholders for loaders of the stand-in (Resources, AssetBundle)
	internal static class Placeholder
	{
		internal static Object Make(Type type, string name) { return Resources.Placeholder(type, name); }
	}
}
