/*
 * Maps InputKeyType values to input axis names or key codes by array position, so the enum order
 * must match the table order. SetCurrentInputList picks the table for the joystick type, and it
 * must be called before GetKey or GetButtonKey; xmGameManager.Awake does so.
 */
using UnityEngine;

public class xmInputManager 
{
	public struct InputInfo
	{
		public string KeyName;
		public int ButtonName;
	}
	static InputInfo[] InputListSamsung = new InputInfo[]
	{
		new InputInfo(){ KeyName = "Horizontal"},
		new InputInfo(){ KeyName = "Vertical"},
		new InputInfo(){ KeyName = "Joy1Axis4X"},
		new InputInfo(){ KeyName = "Joy1Axis4Y"},
		new InputInfo(){ ButtonName=333},
		new InputInfo(){ KeyName = "Item1"},
		new InputInfo(){ KeyName = "Item2"},
		new InputInfo(){ KeyName = "Item3"}
	};

	/// <summary>
	/// Same as the Samsung table except entry 3, which reads Joy1Axis6Y instead of Joy1Axis4Y.
	/// </summary>
	static InputInfo[] InputListSony = new InputInfo[]
	{
		new InputInfo(){ KeyName = "Horizontal"},
		new InputInfo(){ KeyName = "Vertical"},
		new InputInfo(){ KeyName = "Joy1Axis4X"},
		new InputInfo(){ KeyName = "Joy1Axis6Y"},
		new InputInfo(){ ButtonName=333},
		new InputInfo(){ KeyName = "Item1"},
		new InputInfo(){ KeyName = "Item2"},
		new InputInfo(){ KeyName = "Item3"}
	};

	public static InputInfo[] CurrentInputList;
	public static string GetKey(InputKeyType t)
	{
		return CurrentInputList[(int)t].KeyName;
	}
	public static KeyCode GetButtonKey(InputKeyType t)
	{
		return (KeyCode)CurrentInputList[(int)t].ButtonName;
	}

	public static void SetCurrentInputList(JoystickType type)
	{
		Debug.Log(type.ToString());
		// Any other type leaves the previous table in place.
		if(type == JoystickType.Samsung)
		{
			CurrentInputList = InputListSamsung;
		}
		else if(type == JoystickType.Sony)
		{
			CurrentInputList = InputListSony;
		}
	}
}
