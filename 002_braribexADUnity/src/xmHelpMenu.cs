/*
 * Sets the help sprite and label from csGameManager's control scheme when started; JoystickFixed
 * and PathDrawing each get their own sprite and text. Any other scheme leaves both unchanged. The
 * first instance becomes the static instance.
 */
using UnityEngine;

public class xmHelpMenu : MonoBehaviour
{
    public dfSprite helpSprite;
    public dfLabel helpLabel;
    public static xmHelpMenu instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        
        Init();
    }


    public void Init()
    {
        if (csGameManager.ControlScheme == csGameManager.ControlSchemes.JoystickFixed)
        {

            helpSprite.SpriteName = "Crazy McKee (9)";

            helpLabel.Text = @"转动手指控制方向";
        }
        else if (csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing)
        {
            helpSprite.SpriteName = "Crazy McKee (10)";
            helpLabel.Text = @"手指画线移动角色";
        }
    }
}
