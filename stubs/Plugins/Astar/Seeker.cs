// Stand-in for the A* pathfinding Seeker component (old API): StartPath answers at once, through the
// PathComplete(Vector3[]) message to its GameObject, with the straight path from start to end
// (without the start when removeFirst is set). There is no graph here, so no detour is searched.
using UnityEngine;

public class Seeker : MonoBehaviour
{
	public bool removeFirst;

	public void StartPath(Vector3 start, Vector3 end)
	{
		Vector3[] path = removeFirst ? new Vector3[] { end } : new Vector3[] { start, end };
		gameObject.SendMessage("PathComplete", path);
	}
}
