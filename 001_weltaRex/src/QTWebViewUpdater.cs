/*
 * Static helpers that open or close the external browser by starting the executable beside the
 * data folder, either with a JSON argument or with close. The per-frame methods and the
 * parameterless OnShowWebView do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using weltaRex;
using System.IO;
using System.Diagnostics;

public class QTWebViewUpdater : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	public static void OnShowWebView(){
		}
	public static void OnShowWebView(string json ){
		string qtPath = Directory.GetParent (Application.dataPath) + "/SimpleBrowser/SimpleBrowser.exe";
		ADLogger.Instance.D ("browser path: " + qtPath);
		using (Process p = System.Diagnostics.Process.Start (qtPath, json)) {
		}
	}
	public static void OnHideWebView(){
		string qtPath = Directory.GetParent (Application.dataPath) + "/SimpleBrowser/SimpleBrowser.exe";
		ADLogger.Instance.D ("browser path: " + qtPath);
		using (Process p = System.Diagnostics.Process.Start (qtPath, "close")) {
		}
	}
}
