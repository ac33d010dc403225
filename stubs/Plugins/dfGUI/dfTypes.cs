// Stand-ins for the dfGUI types that 002 names only in declarations (delegate, interface and
// attribute signatures) and never reaches into: the event-args classes, the event-category attribute,
// the gesture base, the pooled list, render data and touch info. dfMouseEventArgs carries the clicked control.
using System;

public class dfMouseEventArgs
{
	public dfControl Source;

	public dfMouseEventArgs(dfControl source)
	{
		Source = source;
	}
}

public class dfTouchEventArgs : dfMouseEventArgs
{
	public dfTouchEventArgs(dfControl source) : base(source)
	{
	}
}

public class dfKeyEventArgs
{
}

public class dfFocusEventArgs
{
}

public class dfDragEventArgs
{
}

[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
public class dfEventCategoryAttribute : Attribute
{
	public string Category;

	public dfEventCategoryAttribute(string category)
	{
		Category = category;
	}
}

public abstract class dfGestureBase : UnityEngine.MonoBehaviour
{
}

public class dfList<T> : System.Collections.Generic.List<T>
{
}

public class dfRenderData
{
}

public class dfTouchInfo
{
}
