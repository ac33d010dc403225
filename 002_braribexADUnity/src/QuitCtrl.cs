/*
 * Shows a centred quit-confirmation window while canShow is true. The confirm button quits the
 * application and the back button closes the window; both set Time.timeScale back to 1 and
 * deactivate box if it is set.
 */
using UnityEngine;

public class QuitCtrl : MonoBehaviour {
    public bool canShow;
    public Font font;
    public GameObject box;
    void Update()
    {
    }
    void Start()
    { rect = new Rect(Screen.width / 2 - ww / 2, Screen.height / 2 - hh / 2, ww, hh); }
    Rect rect;
    float ww = 340, hh = 220; //窗口的宽度和高度
  

    void OnGUI()
    {
        GUI.skin.font = font;
        if (canShow)
        {
            rect = GUI.Window(0, rect, DoMyWindow, string.Empty);
            // Drawn after the window, this box covers the whole screen area up to 2000×2000.
            GUI.Box(new Rect(0, 0, 2000, 2000), string.Empty);
        }
    }
    void DoMyWindow(int id)
    {
        GUI.Label(new Rect(80, 50, 200, 40), "是否确定退出游戏？");
        if (GUI.Button(new Rect(50, 100, 100, 40), "确定"))
        {

            Application.Quit();
            Time.timeScale = 1;
            if (box != null)
                box.active = false;

        }
        if (GUI.Button(new Rect(200, 100, 100, 40), "返回"))
        {
            canShow = false;
            Time.timeScale = 1;
            if (box != null)
                box.active = false;
        }

    }
}
