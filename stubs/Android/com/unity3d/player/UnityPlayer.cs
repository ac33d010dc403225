// Stand-in for the Android activity behind com.unity3d.player.UnityPlayer.currentActivity: the calls the game
// makes on it. Billing (NormalPay) answers unpaid and never reports a purchase; analytics, toasts, dialogs,
// MoreGames and Quit are only logged; an alert with buttons waits for the input file's `dialog` event.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();
	}

	public class UnityPlayerActivity
	{
		static void Log(string text)
		{
			Debug.Log("[Activity] " + text);
		}

		public void NormalPay(int payCode)
		{
			Log("NormalPay(" + payCode + "): no billing here, not paid");
		}

		public void FirstInit(string deviceID)
		{
			Log("FirstInit(" + deviceID + ")");
		}

		public void CompleteGame(string chapterID, int missionID, int star)
		{
			Log("CompleteGame(" + chapterID + ", " + missionID + ", " + star + ")");
		}

		public void OnEventGetProps(string chapterID, int missionID, int itemID, int itemNum, int source)
		{
			Log("OnEventGetProps(" + chapterID + ", " + missionID + ", " + itemID + ", " + itemNum + ", " + source + ")");
		}

		public void OnEventUseProps(string chapterID, int missionID, int itemID, int itemNum)
		{
			Log("OnEventUseProps(" + chapterID + ", " + missionID + ", " + itemID + ", " + itemNum + ")");
		}

		public void ShowToast(string text)
		{
			Log("ShowToast(" + text + ")");
		}

		public void ShowDialog(string title, string message)
		{
			Log("ShowDialog(" + title + ", " + message + ")");
		}

		// A native alert whose buttons answer by UnitySendMessage(receiver, "AlertButtonClicked", button text),
		// or "AlertButtonCanceled" on back; the input file's `dialog N` / `dialog cancel` is the user's choice.
		internal static string alertReceiver;
		internal static string[] alertButtons;

		public void ShowDialog(string title, string message, string receiver, string[] buttons)
		{
			Log("ShowDialog(" + title + ", " + message + ", [" + string.Join(", ", buttons) + "])");
			alertReceiver = receiver;
			alertButtons = buttons;
		}

		public void exitDialog()
		{
			Log("exitDialog()");
		}

		public void BaiDuExitDialog()
		{
			Log("BaiDuExitDialog()");
		}

		public void Quit()
		{
			Log("Quit()");
		}

		public void MoreGames()
		{
			Log("MoreGames()");
		}
	}
}
