// Stand-in for Unity's Material and Shader: named shader properties kept in a plain dictionary; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_byName = new Dictionary<string, Shader>();

		Shader() { }

		// One shader object per name, as a project's shaders are assets.
		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader s;
			if (!s_byName.TryGetValue(name, out s)) { s = new Shader { name = name }; s_byName[name] = s; }
			return s;
		}

		public bool isSupported => true;
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
		Shader m_shader;

		// A blank placeholder (a missing asset) carries a blank main texture the size of the project's
		// 1024-pixel sprite atlases, which the sprite GUI divides by.
		internal Material() { SetTexture("_MainTex", new Texture2D(1024, 1024)); }
		public Material(Shader shader) { m_shader = shader; name = shader != null ? shader.name : ""; }
		internal Material(Material source)
		{
			if (source == null) return;
			m_shader = source.m_shader;
			foreach (var kv in source.m_props) m_props[kv.Key] = kv.Value;
			name = source.name;
		}

		public Shader shader { get { return m_shader; } set { m_shader = value; } }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		T Get<T>(string n, T dflt) { object v; return m_props.TryGetValue(n, out v) && v is T t ? t : dflt; }

		// A material has the common colour and main-texture slots, plus whatever was set on it.
		public bool HasProperty(string n) => m_props.ContainsKey(n) || n == "_Color" || n == "_MainTex";

		public void SetColor(string n, Color c) { m_props[n] = c; }
		public Color GetColor(string n) => Get(n, n == "_Color" ? Color.white : Color.clear);
		public void SetFloat(string n, float f) { m_props[n] = f; }
		public float GetFloat(string n) => Get(n, 0f);
		public Vector4 GetVector(string n) => Get(n, Vector4.zero);
		public void SetTexture(string n, Texture t) { m_props[n] = t; }
		public Texture GetTexture(string n) => Get<Texture>(n, null);
		public void SetTextureOffset(string n, Vector2 v) { m_props[n + "_ST.offset"] = v; }
		public Vector2 GetTextureOffset(string n) => Get(n + "_ST.offset", Vector2.zero);
		public void SetTextureScale(string n, Vector2 v) { m_props[n + "_ST.scale"] = v; }
		public Vector2 GetTextureScale(string n) => Get(n + "_ST.scale", Vector2.one);

		// No GPU here: the pass is always "set".
		public bool SetPass(int pass) => true;
	}
}
