/*
 * Reads the back and select actions from the headset controller through HVRCORE, falling back to
 * Escape and the left mouse button when no controller is available, and exposes them through a
 * static instance. Losing the controller pauses the game by zeroing Time.timeScale and shows a
 * tip; reconnecting restores the saved scale. The shared csGameSettings.m_ControllerConnected flag
 * keeps each transition from running twice in a row.
 */
using UnityEngine;
using HVRCORE;

public class csInputManager : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake keeps the slot; later ones leave it untouched.
    /// </summary>
    public static csInputManager instance = null;

    public GameObject m_ConnectedTip;
    public GameObject m_Controller;

    /// <summary>
    /// Time scale saved when the controller drops and restored on reconnect; it starts at 1 so a
    /// first Connected runs at normal speed.
    /// </summary>
    private float m_TempTimeScale = 1;


    private int touchstate = -1;
    private static bool m_SwipeLeft;
    private static bool m_SwipeRight;
    private Vector2 m_BeginPos;
    private Vector2 m_EndPos;
    public Vector2 m_TouchpadPos;
    private IController mController;

    void Awake()
    {
        if (instance==null)
        {
            instance = this;
        }
    }
    void OnEnable()
    {
        // Runs on every enable, so re-enabling this object restores play whenever the shared flag
        // marks the controller as disconnected.
        Connected();
    }
    void OnDisable()
    {

    }

    // Use this for initialization
    void Start()
    {
        var handle = HvrApi.GetControllerHandle();
        var indices = handle.GetValidIndices();
        // Takes the controller at the second entry of the valid indices.
        mController = handle.GetControllerByIndex(indices[1]);

    }

    private void Connected()
    {
        if (!csGameSettings.m_ControllerConnected)
        {
            Time.timeScale = m_TempTimeScale;
            m_ConnectedTip.SetActive(false);
            m_Controller.SetActive(true);
            csGameSettings.m_ControllerConnected = true;
        }
    }

    private void DisConnected()
    {
        if (csGameSettings.m_ControllerConnected)
        {
            m_TempTimeScale = Time.timeScale;
            m_ConnectedTip.SetActive(true);
            m_Controller.SetActive(false);
            // Zeroing the time scale halts time-scaled updates until Connected restores
            // m_TempTimeScale.
            Time.timeScale = 0;
            csGameSettings.m_ControllerConnected = false;
        }
    }
     
    public bool shortback = false;
    public bool GetBackPressed()
    {
        // Escape sets the default; when a controller is available its Trigger_Touching release
        // replaces it, so the keyboard is ignored while the controller is live.
        shortback = Input.GetKeyDown(KeyCode.Escape);


        if (mController != null && mController.IsAvailable())
        {
            shortback = this.mController.IsButtonUp(HVRCORE.ButtonType.Trigger_Touching);

             
        }
        return shortback;
    }
    public bool singletap = false;
    public bool GetTouchpadPressed()
    {
        singletap = Input.GetMouseButtonDown(0);

        if (mController != null && mController.IsAvailable())
        {
            // Same pattern: the mouse click counts only when no controller is available.
            singletap = mController.IsButtonDown(ButtonType.Touchpad_Touch);
             

        }
        return singletap;
    }

    public bool GetSwipeLeft()
    {
        return mController.IsTouchpadSwipeLeft();
    }

    public bool GetSwipeRight()
    {
        return mController.IsTouchpadSwipeRight();
    }
    void Update()
    {

    }
}
