// Host hook (not part of the HVR SDK): turns the input file's `hvr ...` lines into controller and
// pointer events. Lines (all controllers change together, as both indices are read by the callers):
//   hvr status Disconnected|Scanning|Connecting|Connected|Ready
//   hvr button ButtonHome|ButtonBack|ButtonTouchPad|ButtonTrigger|Trigger_Touching|Touchpad_Touch down|up
//   hvr swipe left|right
//   hvr posture RX,RY,RZ [X,Y,Z]          (Euler degrees, then position)
//   hvr enter PATH / hvr exit PATH         (HvrEventListner.onEnter/onExit on that object)
using System;
using System.Globalization;
using UnityEngine;

namespace HVRCORE
{
	public static class HostInputHook
	{
		public static bool OnInputEvent(string[] words)
		{
			if (words.Length < 2 || words[0] != "hvr")
				return false;
			string arg = words.Length > 2 ? words[2] : "";
			switch (words[1])
			{
				case "status":
					ControllerStatus status;
					if (!Enum.TryParse(arg, out status))
						return false;
					foreach (Controller c in HvrApi.Handle.controllers)
						c.status = status;
					return true;
				case "button":
					ButtonType button;
					if (words.Length < 4 || !Enum.TryParse(arg, out button))
						return false;
					bool down = words[3] == "down";
					foreach (Controller c in HvrApi.Handle.controllers)
					{
						if (down)
						{
							c.pressed.Add(button);
							c.downFrame[button] = Time.frameCount;
						}
						else
						{
							c.pressed.Remove(button);
							c.upFrame[button] = Time.frameCount;
						}
					}
					return true;
				case "swipe":
					foreach (Controller c in HvrApi.Handle.controllers)
					{
						if (arg == "left")
							c.swipeLeftFrame = Time.frameCount;
						else
							c.swipeRightFrame = Time.frameCount;
					}
					return true;
				case "posture":
					Vector3 euler = ParseVector(arg);
					Vector3 position = words.Length > 3 ? ParseVector(words[3]) : Vector3.zero;
					foreach (Controller c in HvrApi.Handle.controllers)
					{
						c.posture.rotation = Quaternion.Euler(euler.x, euler.y, euler.z);
						c.posture.position = position;
					}
					return true;
				case "enter":
				case "exit":
					GameObject go = GameObject.Find(arg);
					if (go == null)
						return false;
					HvrEventListner listener = go.GetComponent<HvrEventListner>();
					if (listener != null)
					{
						HvrEventListner.VoidDelegate handler = words[1] == "enter" ? listener.onEnter : listener.onExit;
						if (handler != null)
							handler(go);
					}
					return true;
			}
			return false;
		}

		static Vector3 ParseVector(string text)
		{
			string[] parts = text.Split(',');
			float[] v = new float[3];
			for (int i = 0; i < 3 && i < parts.Length; i++)
				v[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
			return new Vector3(v[0], v[1], v[2]);
		}
	}
}
