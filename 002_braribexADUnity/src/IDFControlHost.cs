/*
 * Contract for controls that hold child controls, offering three ways to add one: create it from a
 * generic type or a Type object and get it back, attach an existing control, or instantiate a
 * prefab and receive a control.
 */
using UnityEngine;
using System;


/// <summary>
/// Interface implemented by controls able to host a control collection
/// </summary>
public interface IDFControlHost
{

	/// <summary>
	/// Insantiates a new instance of a T control as a child control
	/// </summary>
	/// <typeparam name="T">The type of control to add</typeparam>
	/// <returns>Returns the new instance of the requested control type</returns>
	T AddControl<T>() where T : dfControl;

	dfControl AddControl( Type controlType );

	void AddControl( dfControl child );

	dfControl AddPrefab( GameObject prefab );

}
