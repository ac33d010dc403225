// Stand-ins for the dfGUI types that 002 names only in declarations (delegate, interface and
// attribute signatures) and never reaches into: the event-args classes, the event-category attribute,
// the gesture base, the pooled list, render data and touch info.
using System;

public class dfMouseEventArgs
{
}

public class dfTouchEventArgs : dfMouseEventArgs
{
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
	public dfEventCategoryAttribute(string category)
	{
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
