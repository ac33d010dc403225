// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUISkin, GUITexture): nothing is drawn; a button
// answers true in the frame the left mouse button goes down inside its rect (GUI coordinates: y grows downward).
namespace UnityEngine
{
	public class GUISkin
	{
		public Font font;
	}

	public class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin = new GUISkin();

		// Top-left of the area the current controls are placed in (a window's rect while its function runs).
		private static float originX, originY;

		// The host calls this before each OnGUI: controls start again from the screen's top-left.
		internal static void BeginOnGUI()
		{
			originX = originY = 0f;
			GUILayout.Reset();
		}

		internal static bool Clicked(float x, float y, float width, float height)
		{
			if (!Input.GetMouseButtonDown(0)) return false;
			Vector3 mouse = Input.mousePosition;
			float mx = mouse.x - originX, my = Screen.height - mouse.y - originY;
			return mx >= x && mx < x + width && my >= y && my < y + height;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			float ox = originX, oy = originY;
			originX += clientRect.x;
			originY += clientRect.y;
			try { func(id); }
			finally { originX = ox; originY = oy; }
			return clientRect;
		}

		public static void Box(Rect position, string text) { }

		public static void Label(Rect position, string text) { }

		public static bool Button(Rect position, string text)
		{
			return Clicked(position.x, position.y, position.width, position.height);
		}
	}

	// Automatic layout, kept simple: controls stack in one column from the top-left, each 22 px high and 8 px a character (+16) wide.
	public class GUILayout
	{
		private static float nextY;
		private static int frame = -1;

		internal static void Reset() { nextY = 0f; frame = Time.frameCount; }

		public static bool Button(string text)
		{
			if (frame != Time.frameCount) Reset(); // a new frame starts a new layout even if the host did not call BeginOnGUI
			float y = nextY;
			nextY += 22f;
			return GUI.Clicked(0f, y, 8f * (text ?? "").Length + 16f, 22f);
		}
	}

	public class GUITexture : Behaviour
	{
		public Color color = Color.white;
		public Texture texture;
		public Rect pixelInset;
	}
}
