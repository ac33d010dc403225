// Stand-in for Unity's Renderer family (MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, LineRenderer,
// TrailRenderer): enabled state, materials with per-renderer instances, bounds from the transform; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_shared = new Material[0];
		[System.NonSerialized] bool m_instanced; // a clone makes its own copies again

		public bool enabled { get; set; } = true;

		// Unity answers whether any camera sees it; with no rendering, an enabled renderer on an active object counts as seen.
		public bool isVisible => enabled && gameObject != null && gameObject.activeInHierarchy;

		public Material sharedMaterial
		{
			get { return m_shared.Length > 0 ? m_shared[0] : null; }
			set { if (m_shared.Length == 0) m_shared = new Material[1]; m_shared[0] = value; m_instanced = false; }
		}

		// Reading material(s) gives this renderer its own copies once, as Unity does.
		public Material material
		{
			get { Instance(); return m_shared.Length > 0 ? m_shared[0] : null; }
			set { sharedMaterial = value; m_instanced = true; }
		}
		public Material[] materials
		{
			get { Instance(); return (Material[])m_shared.Clone(); }
		}

		void Instance()
		{
			if (m_instanced) return;
			m_instanced = true;
			if (m_shared.Length == 0) m_shared = new Material[1];
			m_shared = (Material[])m_shared.Clone();
			for (int i = 0; i < m_shared.Length; i++)
			{
				var src = m_shared[i] ?? new Material((Shader)null) { name = "Default-Material" };
				m_shared[i] = new Material(src) { name = src.name + " (Instance)" };
			}
		}

		// World box of the local mesh box (a mesh filter's mesh, else the unit cube) through the transform.
		public Bounds bounds
		{
			get
			{
				var t = transform;
				if (t == null) return new Bounds();
				var mf = GetComponent<MeshFilter>();
				Bounds local = mf != null && mf.sharedMesh != null ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				Vector3 mn = local.min, mx = local.max;
				var b = new Bounds(t.TransformPoint(mn), Vector3.zero);
				for (int i = 1; i < 8; i++)
					b.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class LineRenderer : Renderer
	{
		// A new line renderer has two points, as Unity's does.
		readonly List<Vector3> m_positions = new List<Vector3> { Vector3.zero, Vector3.zero };
		float m_startWidth = 1f, m_endWidth = 1f;

		public void SetWidth(float start, float end) { m_startWidth = start; m_endWidth = end; }
		public void SetVertexCount(int count)
		{
			while (m_positions.Count < count) m_positions.Add(Vector3.zero);
			if (m_positions.Count > count) m_positions.RemoveRange(count, m_positions.Count - count);
		}
		public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < m_positions.Count) m_positions[index] = position; }
	}

	public class TrailRenderer : Renderer
	{
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float time { get; set; } = 5f;
	}
}
