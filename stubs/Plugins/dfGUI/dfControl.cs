// Stand-in for dfGUI's dfControl (base of every dfGUI control): the visible state, opacity and size
// the callers set, and DoClick, which raises a click as dfGUI does: each component on the control's
// GameObject with a method OnClick(dfControl, dfMouseEventArgs) gets it, then the same goes up to each
// parent control. The host's `click PATH` input event calls DoClick on the object's dfControl.
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class dfControl : MonoBehaviour
{
	public bool IsVisible = true;
	public float Opacity = 1f;
	public Vector2 Size;

	public void DoClick()
	{
		dfMouseEventArgs args = new dfMouseEventArgs();
		for (Transform t = transform; t != null; t = t.parent)
		{
			if (t.GetComponent<dfControl>() != null)
				Signal(t.gameObject, "OnClick", this, args);
		}
	}

	/// <summary>Calls name(control, args) on each component of target that has that method.</summary>
	static void Signal(GameObject target, string name, dfControl control, dfMouseEventArgs args)
	{
		System.Type[] signature = { typeof(dfControl), typeof(dfMouseEventArgs) };
		foreach (MonoBehaviour component in target.GetComponents<MonoBehaviour>())
		{
			if (component == null)
				continue;
			MethodInfo method = component.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, signature, null);
			if (method == null)
				continue;
			try
			{
				method.Invoke(component, new object[] { control, args });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
