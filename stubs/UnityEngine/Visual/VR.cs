// Stand-ins for Unity's VR/XR device settings, navigation agents and the rendering namespace: no device,
// no navigation mesh, no GPU here, so the answers are plain state.
namespace UnityEngine.VR
{
	public static class VRSettings
	{
		public static bool enabled { get; set; }

		// No VR device is loaded here.
		public static string loadedDeviceName => "";
	}

	public static class InputTracking
	{
		public static void Recenter() { }
	}
}

namespace UnityEngine.XR
{
	public static class XRSettings
	{
		public static string loadedDeviceName => "";
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour { }
	public class NavMeshObstacle : Behaviour { }
}

namespace UnityEngine.Rendering
{
	// Files import this namespace; none of its types is called.
	internal static class RenderingNamespace { }
}
