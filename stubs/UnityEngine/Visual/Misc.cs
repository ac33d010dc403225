// Stand-ins for small Unity components and assets that callers only hold or set: TextMesh, Font,
// ParticleSystem, ParticleEmitter.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class Font : Object
	{
	}

	public class ParticleSystem : Component
	{
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
	}
}
