// Stand-in for the A* pathfinding AstarClasses (old API): a grid cell (Int3) and a node with its world position.
using UnityEngine;

public class AstarClasses
{
	public struct Int3
	{
		public int x;
		public int y;
		public int z;

		public Int3(int x, int y, int z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class Node
	{
		public Vector3 vectorPos;
	}
}
