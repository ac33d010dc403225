/*
 * A touch input source exposing a touch count, a list and indexed access to touches, plus an
 * Update method.
 */
using System.Collections.Generic;
using UnityEngine;
public interface IDFTouchInputSource
{

    int TouchCount { get; }

    IList<dfTouchInfo> Touches { get; }

    void Update();

    dfTouchInfo GetTouch(int index);

} // interface IDFTouchInputSource
