// Stand-in for Unity's RectTransform: a Transform with a rectangle (size around the pivot, set from the scene
// file); no layout pass.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		internal Vector2 pivot = new Vector2(0.5f, 0.5f);
		internal Vector2 sizeDelta = new Vector2(100f, 100f);
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			var r = rect;
			fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
			fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
			fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
			fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
		}
	}
}
