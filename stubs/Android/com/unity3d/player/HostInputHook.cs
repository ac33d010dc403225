// Host hook (not part of the Java side): the user's answer to the alert shown by UnityPlayerActivity.ShowDialog.
//   dialog N          presses button N (from 0): UnitySendMessage(receiver, "AlertButtonClicked", its text)
//   dialog cancel     backs out of it: UnitySendMessage(receiver, "AlertButtonCanceled", "")
using UnityEngine;

namespace com.unity3d.player
{
	public static class HostInputHook
	{
		public static bool OnInputEvent(string[] words)
		{
			if (words.Length < 2 || words[0] != "dialog")
				return false;
			string[] buttons = UnityPlayerActivity.alertButtons;
			GameObject receiver = UnityPlayerActivity.alertReceiver == null ? null : GameObject.Find(UnityPlayerActivity.alertReceiver);
			int n;
			if (buttons == null || receiver == null)
				Debug.Log("[Activity] dialog: no alert is showing");
			else if (words[1] == "cancel")
				receiver.SendMessage("AlertButtonCanceled", SendMessageOptions.DontRequireReceiver);
			else if (int.TryParse(words[1], out n) && n >= 0 && n < buttons.Length)
				receiver.SendMessage("AlertButtonClicked", buttons[n], SendMessageOptions.DontRequireReceiver);
			else
				return false;
			UnityPlayerActivity.alertButtons = null;
			return true;
		}
	}
}
