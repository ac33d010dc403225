// Stand-ins for the dfGUI controls the callers use (dfLabel, dfButton, dfSprite, dfPanel, dfTextbox,
// dfTabstrip) and the dfCoverflow layout script: the properties they set, kept as plain state.
// dfTabstrip.SelectedIndex shows child SelectedIndex of TabPages (when set) and hides its other child controls.
using UnityEngine;

public class dfLabel : dfControl
{
	public string Text = "";
	public float TextScale = 1f;
}

public class dfButton : dfControl
{
	public Color Color = Color.white;
	public Color NormalBackgroundColor = Color.white;
	public string BackgroundSprite = "";
}

public class dfSprite : dfControl
{
	public Color Color = Color.white;
	public string SpriteName = "";
	public float FillAmount = 1f;
}

public class dfPanel : dfControl
{
}

public class dfTextbox : dfControl
{
	public string Text = "";
}

public class dfTabstrip : dfControl
{
	/// <summary>The container whose child controls are the tab pages.</summary>
	public dfControl TabPages;
	int selectedIndex;

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			selectedIndex = value;
			if (TabPages == null)
				return;
			Transform pages = TabPages.transform;
			for (int i = 0; i < pages.childCount; i++)
			{
				dfControl page = pages.GetChild(i).GetComponent<dfControl>();
				if (page != null)
					page.IsVisible = i == value;
			}
		}
	}
}

public class dfCoverflow : MonoBehaviour
{
	public int selectedIndex;
}
