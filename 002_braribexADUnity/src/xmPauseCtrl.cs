/*
 * Pause-menu switch between path-drawing and fixed-joystick control. Awake restores the saved
 * choice from the GameCtrl preference, where 1 means path drawing and 2 means joystick; other
 * values leave the buttons and scheme unchanged. The active option gets an opaque background and
 * the other a transparent one. Each click updates the highlight, the global scheme and the
 * preference, adjusts the LineDrawer on the Main object and refocuses the camera on the player.
 */
using UnityEngine;

public class xmPauseCtrl : MonoBehaviour
{
    public static xmPauseCtrl instance;
    public dfButton joystickBt;
    public dfButton pathfindBt;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        if (PlayerPrefs.GetInt("GameCtrl") == 1)
        {
            joystickBt.NormalBackgroundColor = new Color(1f, 1f, 1f, 0f);
            pathfindBt.NormalBackgroundColor = new Color(1f, 1f, 1f, 1f);
            csGameManager.ControlScheme = csGameManager.ControlSchemes.PathDrawing;
        }
        else if (PlayerPrefs.GetInt("GameCtrl") == 2)
        {
            joystickBt.NormalBackgroundColor = new Color(1f, 1f, 1f, 1f);
            pathfindBt.NormalBackgroundColor = new Color(1f, 1f, 1f, 0f);
            csGameManager.ControlScheme = csGameManager.ControlSchemes.JoystickFixed;

        }
    }

    public void ClickJoystick()
    {
        joystickBt.NormalBackgroundColor = new Color(1f, 1f, 1f, 1f);
        pathfindBt.NormalBackgroundColor = new Color(1f, 1f, 1f, 0f);
        csGameManager.ControlScheme = csGameManager.ControlSchemes.JoystickFixed;
        PlayerPrefs.SetInt("GameCtrl", 2);

        // Leaving path drawing removes the LineDrawer from Main and the spawned target marker, and
        // clears the global reference to the drawer.
        Destroy(GameObject.Find("Main").GetComponent<LineDrawer>());
        csGameManager.ActiveLineDrawer = null;
        Destroy(GameObject.Find("TargetPrefab(Clone)"));
        csGameManager.CameraController.SetTarget(csGameManager.Player.transform);

        // Setting 1 and then 0 leaves time stopped, so the game stays paused after the switch.
        Time.timeScale = 1f;
        Time.timeScale = 0;
        return;
    }
    public void ClickPathFinding()
    {
        joystickBt.NormalBackgroundColor = new Color(1f, 1f, 1f, 0f);
        pathfindBt.NormalBackgroundColor = new Color(1f, 1f, 1f, 1f);
        csGameManager.ControlScheme = csGameManager.ControlSchemes.PathDrawing;
        LineDrawer existingDrawer = GameObject.Find("Main").GetComponent<LineDrawer>();
        // An existing LineDrawer is reused, so repeated clicks do not stack a second drawer on
        // Main.
        csGameManager.ActiveLineDrawer = existingDrawer != null ? existingDrawer : GameObject.Find("Main").AddComponent<LineDrawer>();
        PlayerPrefs.SetInt("GameCtrl", 1);

        csGameManager.CameraController.SetTarget(csGameManager.Player.transform);

        Time.timeScale = 1f;
        Time.timeScale = 0;
        return;
    }
}
