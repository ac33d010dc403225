// Stand-in for the A* pathfinding AstarPath (old API, static side only): a one-unit grid over the
// whole world with every node walkable; ToLocal gives a world point's grid cell, GetNode that cell's
// node, GetNearest the node itself (remembered as LastValidNode).
using UnityEngine;

public class AstarPath
{
	public static AstarClasses.Node LastValidNode;

	public static AstarClasses.Int3 ToLocal(Vector3 position)
	{
		return new AstarClasses.Int3(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), Mathf.RoundToInt(position.z));
	}

	public static AstarClasses.Node GetNode(AstarClasses.Int3 position)
	{
		AstarClasses.Node node = new AstarClasses.Node();
		node.vectorPos = new Vector3(position.x, position.y, position.z);
		return node;
	}

	public static AstarClasses.Node GetNearest(AstarClasses.Node node, bool walkable)
	{
		LastValidNode = node;
		return node;
	}
}
