// Stand-in for Unity's Camera: the main-camera lookup and the perspective projection math between world
// and screen (from its transform and the Screen size); nothing is rendered.
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

	public class Camera : Behaviour
	{
		Matrix4x4? m_projection;

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (var c in FindObjectsOfType<Camera>())
					if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;

		// Set by a caller, or Unity's perspective from fieldOfView, the screen's aspect and the clip planes.
		public Matrix4x4 projectionMatrix
		{
			get { return m_projection ?? Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); }
			set { m_projection = value; }
		}

		// World to camera space: the transform's inverse without scale, z flipped (camera space looks down -z).
		Matrix4x4 worldToCamera
		{
			get
			{
				var flip = Matrix4x4.identity; flip[2, 2] = -1f;
				return flip * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
			}
		}

		// Screen pixels (x, y) and z as the distance in world units in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 view = worldToCamera.MultiplyPoint3x4(position);
			Vector4 clip = projectionMatrix * new Vector4(view.x, view.y, view.z, 1f);
			float w = clip.w != 0f ? clip.w : 1e-7f;
			return new Vector3((clip.x / w + 1f) * 0.5f * Screen.width, (clip.y / w + 1f) * 0.5f * Screen.height, -view.z);
		}

		// The point at screen (x, y) lying position.z in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float nx = Screen.width > 0 ? position.x / Screen.width * 2f - 1f : 0f;
			float ny = Screen.height > 0 ? position.y / Screen.height * 2f - 1f : 0f;
			Matrix4x4 inv = projectionMatrix.inverse;
			Vector3 a = Unproject(inv, nx, ny, -1f), b = Unproject(inv, nx, ny, 1f);
			float t = Mathf.Approximately(a.z, b.z) ? 0f : (-position.z - a.z) / (b.z - a.z);
			Vector3 view = Vector3.LerpUnclamped(a, b, t);
			return worldToCamera.inverse.MultiplyPoint3x4(view);
		}

		static Vector3 Unproject(Matrix4x4 inv, float x, float y, float z)
		{
			Vector4 v = inv * new Vector4(x, y, z, 1f);
			return v.w != 0f ? new Vector3(v.x / v.w, v.y / v.w, v.z / v.w) : new Vector3(v.x, v.y, v.z);
		}

		// From the near plane through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 a = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 b = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
			return new Ray(a, b - a);
		}

		public void SetReplacementShader(Shader shader, string replacementTag) { }
		public void ResetReplacementShader() { }
	}
}
