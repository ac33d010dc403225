/*
 * Event payload and handler signature for controller clicks: the Wave device type, a flags word
 * and a two-dimensional axis.
 */
using UnityEngine;

public struct ClickedEventArgs
{
    public wvr.WVR_DeviceType device;
    public uint flags;
    public UnityEngine.Vector2 axis;
}

public delegate void ClickedEventHandler(object sender, ClickedEventArgs e);
