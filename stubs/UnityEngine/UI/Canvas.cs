// Stand-in for Unity's Canvas and CanvasGroup: plain state, nothing is drawn.
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		public int sortingOrder;

		// Layout is never computed here, so there is nothing to bring up to date.
		public static void ForceUpdateCanvases() { }
	}

	public class CanvasGroup : Behaviour
	{
		private float m_Alpha = 1f;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = System.Math.Clamp(value, 0f, 1f); }
		}

		public bool interactable = true;
	}
}
