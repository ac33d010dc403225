// Stand-in for the A* pathfinding AstarProcess post-processing (old API): Catmull-Rom smoothing of a
// path with the given number of subdivisions per segment.
using System.Linq;
using UnityEngine;

public class AstarProcess
{
	public class PostProcessSplines
	{
		public static Vector3[] CatmullRom(Vector3[] path, int subdivisions)
		{
			return Interpolate.NewCatmullRom(path, subdivisions, false).ToArray();
		}
	}
}
