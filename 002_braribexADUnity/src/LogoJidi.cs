/*
 * Plays a three-image logo sequence on one GUI texture, then loads the Menu scene. Each image is
 * scaled to a fraction of the screen width, centered, faded in, held and faded out. Start runs the
 * timeline with fixed waits, and SetSize swaps the texture and inset before each image. Fade
 * coroutines run alongside the timeline and change only alpha.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 软件开发logo图.
/// </summary>
public class LogoJidi : MonoBehaviour
{
    /// <summary>
    /// 展示图片.
    /// </summary>
    public Texture[] texs;
    /// <summary>
    /// 公司图片.
    /// </summary>
    public GUITexture logo;
    /// <summary>
    /// logo图1尺寸.
    /// </summary>
    public Vector2 size0;
    /// <summary>
    /// logo图2尺寸.
    /// </summary>
    public Vector2 size1;
    /// <summary>
    /// logo图3尺寸.
    /// </summary>
    public Vector2 size2;
    /// <summary>
    /// 屏幕宽度.
    /// </summary>
    private float SCwidth;          
    /// <summary>
    /// 屏幕高度.
    /// </summary>
    private float SCheight;
    /// <summary>
    /// 图片宽度.
    /// </summary>
    private float LGwidth;
    /// <summary>
    /// 图片高度.
    /// </summary>
    private float LGheight;         
    /// <summary>
    /// 图片半宽.
    /// </summary>
    private float px;                
    /// <summary>
    /// 图片半高.
    /// </summary>
    private float py;
    /// <summary>
    /// 图片1百分比.
    /// </summary>
    public float f1 = 0.8f;
    /// <summary>
    /// 图片2百分比.
    /// </summary>
    public float f2 = 0.8f;
    /// <summary>
    /// 图片3百分比.
    /// </summary>
    public float f3 = 0.45f;
    /// <summary>
    /// 颜色颜色变化值.
    /// </summary>
    private Color color = new Color(1, 1, 1, 0);
    /// <summary>
    /// 颜色颜色变化值.
    /// </summary>
    private Color color2 = new Color(1, 1, 1, 1);

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // Both fade endpoints keep the logo's inspector RGB. Only alpha differs: 0 for color, 1
        // for color2.
        color = new Color(logo.color.r, logo.color.g, logo.color.b, 0);
        color2 = new Color(logo.color.r, logo.color.g, logo.color.b, 1);
    }

    /// <summary>
    /// 初始化图片大小.
    /// </summary>
    void SetSize(int index)
    {
        float size = 0;             
        if (index == 0)
        {
            // Aspect ratio from the size fields, e.g. size0 (300, 100) gives 3.
            size = size0.x / size0.y;
        }
        else if (index == 1)
        {
            size = size1.x / size1.y;
        }
        else if (index == 2)
        {
            size = size2.x / size2.y;
        }
        logo.texture = texs[index];
        logo.color = logo.color;

        SCwidth = Screen.width;
        SCheight = Screen.height;
        // Widths are fractions of the current screen width, re-read at each image switch.
        if (index == 0)
        {
            LGwidth = SCwidth * f1;
        }
        else if (index == 1)
        {
            LGwidth = SCwidth * f2;
        }
        else if (index == 2)
        {
            LGwidth = SCwidth * f3;
        }
        // Example: a 1280 pixel screen, f3 0.45 and aspect 3 give width 576, height 192, and half
        // sizes 288 and 96.
        LGheight = LGwidth / size;
        px = LGwidth / 2;
        py = LGheight / 2;
        // An inset starting at (-288, -96) centers the image on the object's screen position.
        logo.pixelInset = new Rect(-px, -py, LGwidth, LGheight);
    }
    /// <summary>
    /// Start this instance.
    /// </summary>
    IEnumerator Start()
    {
        SetSize(0);
        // The fade-in runs at 0.01 per fixed step while Start waits 3 seconds. The wait, not the
        // fade, sets the timing.
        StartCoroutine(Fade(color, color2, 0.01f));
        yield return new WaitForSeconds(3);

        // At speed 0.1, the remaining alpha gap after ten steps is about 0.9^10, roughly 0.35.
        StartCoroutine(Fade(color2, color, 0.1f));
        yield return new WaitForSeconds(2);

        SetSize(1);
        StartCoroutine(Fade(color, color2, 0.01f));
        yield return new WaitForSeconds(3);

        StartCoroutine(Fade(color2, color, 0.1f));
        // The gap before the third image is 1 second, against 2 seconds at the other two gaps.
        yield return new WaitForSeconds(1);

        SetSize(2);
        StartCoroutine(Fade(color, color2, 0.01f));
        yield return new WaitForSeconds(3);

        StartCoroutine(Fade(color2, color, 0.1f));

        yield return new WaitForSeconds(2);
        PlayMovies();

    }
    /// <summary>
    /// 进入菜单.
    /// </summary>
    void PlayMovies()
    {
        // The isStartPlay key is written with 2 only on the first run. Menu loads either way.
        if (!PlayerPrefs.HasKey("isStartPlay"))
        {
            PlayerPrefs.SetInt("isStartPlay", 2);
            Application.LoadLevel("Menu");
        }
        else
        {
            Application.LoadLevel("Menu");
        }
    }
    /// <summary>
    /// 渐变.
    /// </summary>
    IEnumerator Fade(Color a, Color b, float speed)
    {
        // Each fixed step moves a by speed times its remaining distance toward b and applies it to
        // the logo. The loop ends only when Color's equality test passes, so a speed of 0 never
        // ends it.
        while (a != b)
        {
            yield return new WaitForFixedUpdate();
            a = Color.Lerp(a, b, speed);
            logo.color = a;
        }
    }
    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {

    }
}
