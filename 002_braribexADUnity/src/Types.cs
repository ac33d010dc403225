/*
 * Declares an empty Types class inside a Level Control region.
 */
using UnityEngine;

#region Level Control

public class Types { }
#endregion
