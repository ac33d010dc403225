/*
 * Two parallel enums name the same three pointer events, one for gaze input and one for button
 * presses, with matching values 0 to 2.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public enum EGazeInputEvent
{
    PointerDown = 0,
    PointerClick = 1,
    PointerSubmit = 2,
}

public enum EButtonPressEvent
{
    PointerDown = 0,
    PointerClick = 1,
    PointerSubmit = 2,
}
