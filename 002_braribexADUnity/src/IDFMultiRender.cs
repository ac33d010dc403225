/*
 * Contract for objects that produce several batches of render data in one call and hand them back
 * to the GUI manager as a single list.
 */
using UnityEngine;


public interface IDFMultiRender
{

	/// <summary>
	/// Render the object(s).
	/// Populate the dfList{dfRenderData} and return it to dfGUIManager.
	/// To prevent MANY allocations every frame, you should cache the dfList yourself.
	/// </summary>
	dfList<dfRenderData> RenderMultiple();

}
