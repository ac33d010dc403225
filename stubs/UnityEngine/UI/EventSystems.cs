// Stand-in for Unity's UnityEngine.EventSystems: the handler marker interface and the pointer event payload the project's own handler interface names.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }

	public class PointerEventData { }
}
