// Stand-in for Unity's immediate drawing APIs (GL, Graphics, Gizmos): calls are accepted and draw nothing.
using System;

namespace UnityEngine
{
	public static class GL
	{
		public const int QUADS = 7;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void TexCoord2(float x, float y) { }
		public static void Vertex3(float x, float y, float z) { }
		public static void IssuePluginEvent(IntPtr callback, int eventID) { }
	}

	public static class Graphics
	{
		/// <summary>
		/// Leaves dest unchanged, unlike Unity, which renders source into it through the material.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
	}
}
