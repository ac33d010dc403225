// Stand-in for Unity's Mesh and MeshFilter: vertex data kept as arrays, bounds computed from the vertices.
namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0];

		public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = value ?? new Vector3[0]; RecalculateBounds(); } }
		public Color[] colors { get; set; } = new Color[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; private set; }

		public void Clear() { m_vertices = new Vector3[0]; colors = new Color[0]; uv = new Vector2[0]; triangles = new int[0]; bounds = new Bounds(); }

		public void RecalculateBounds()
		{
			if (m_vertices.Length == 0) { bounds = new Bounds(); return; }
			var b = new Bounds(m_vertices[0], Vector3.zero);
			foreach (var v in m_vertices) b.Encapsulate(v);
			bounds = b;
		}

		// No lighting here: normals are not kept.
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		Mesh m_mesh;

		public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; } }

		// Reading mesh gives the filter a mesh of its own, made if it has none.
		public Mesh mesh
		{
			get { if (m_mesh == null) m_mesh = new Mesh(); return m_mesh; }
		}
	}
}
