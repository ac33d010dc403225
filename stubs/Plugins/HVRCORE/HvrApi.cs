// Stand-in for the HVR VR SDK's controller API (namespace HVRCORE): one controller handle with valid
// indices {0, 1} and a controller per index, whose status, buttons, swipes and posture come from the
// host's input file (see HostInputHook). No device is read; a controller starts Disconnected.
using System.Collections.Generic;
using UnityEngine;

namespace HVRCORE
{
	public enum ControllerStatus
	{
		Disconnected,
		Scanning,
		Connecting,
		Connected,
		Ready
	}

	public enum ButtonType
	{
		ButtonHome,
		ButtonBack,
		ButtonTouchPad,
		ButtonTrigger,
		Trigger_Touching,
		Touchpad_Touch
	}

	public struct Posture
	{
		public Quaternion rotation;
		public Vector3 position;
	}

	public interface IController
	{
		ControllerStatus GetControllerStatus();
		bool IsAvailable();
		bool IsButtonPressed(ButtonType button);
		bool IsButtonDown(ButtonType button);
		bool IsButtonUp(ButtonType button);
		bool IsTouchpadSwipeLeft();
		bool IsTouchpadSwipeRight();
		void GetPosture(ref Posture posture);
	}

	public interface IControllerHandle
	{
		int[] GetValidIndices();
		IController GetControllerByIndex(int index);
	}

	public static class HvrApi
	{
		static readonly ControllerHandle handle = new ControllerHandle();

		public static IControllerHandle GetControllerHandle()
		{
			return handle;
		}

		internal static ControllerHandle Handle
		{
			get { return handle; }
		}
	}

	class ControllerHandle : IControllerHandle
	{
		internal readonly Controller[] controllers = { new Controller(), new Controller() };

		public int[] GetValidIndices()
		{
			return new int[] { 0, 1 };
		}

		public IController GetControllerByIndex(int index)
		{
			return index >= 0 && index < controllers.Length ? controllers[index] : null;
		}
	}

	/// <summary>Device state fed by the input file; "down", "up" and swipes hold for the frame they arrive in.</summary>
	class Controller : IController
	{
		internal ControllerStatus status = ControllerStatus.Disconnected;
		internal Posture posture = new Posture { rotation = Quaternion.identity };
		internal readonly HashSet<ButtonType> pressed = new HashSet<ButtonType>();
		internal readonly Dictionary<ButtonType, int> downFrame = new Dictionary<ButtonType, int>();
		internal readonly Dictionary<ButtonType, int> upFrame = new Dictionary<ButtonType, int>();
		internal int swipeLeftFrame = -1;
		internal int swipeRightFrame = -1;

		public ControllerStatus GetControllerStatus()
		{
			return status;
		}

		public bool IsAvailable()
		{
			return status == ControllerStatus.Connected || status == ControllerStatus.Ready;
		}

		public bool IsButtonPressed(ButtonType button)
		{
			return pressed.Contains(button);
		}

		public bool IsButtonDown(ButtonType button)
		{
			int frame;
			return downFrame.TryGetValue(button, out frame) && frame == Time.frameCount;
		}

		public bool IsButtonUp(ButtonType button)
		{
			int frame;
			return upFrame.TryGetValue(button, out frame) && frame == Time.frameCount;
		}

		public bool IsTouchpadSwipeLeft()
		{
			return swipeLeftFrame == Time.frameCount;
		}

		public bool IsTouchpadSwipeRight()
		{
			return swipeRightFrame == Time.frameCount;
		}

		public void GetPosture(ref Posture result)
		{
			result = posture;
		}
	}
}
