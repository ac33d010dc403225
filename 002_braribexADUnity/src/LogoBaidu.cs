/*
 * Shows three textures one after another in a single GUI texture, then loads the Menu scene. Each
 * texture is sized to a fraction of the screen width, centered, faded in and faded out. Start
 * drives the timed sequence, and SetSize swaps the texture and recomputes the pixel inset before
 * each image. Fade coroutines change only the alpha of the colour captured in Awake. Start
 * launches the fades and does not wait for them, so its fixed waits set the pacing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 软件开发logo图.
/// </summary>
public class LogoBaiDu : MonoBehaviour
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
    /// 图片1 size.
    /// </summary>
    public Vector2 size0;
    /// <summary>
    /// 图片2 size.
    /// </summary>
    public Vector2 size1;
    /// <summary>
    /// 图片3 size.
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
    /// The LGheight.
    /// </summary>
    private float LGheight;
    /// <summary>
    /// The px.
    /// </summary>
    private float px;
    /// <summary>
    /// The py.
    /// </summary>
    private float py;
    /// <summary>
    /// The f1.
    /// </summary>
    public float f1 = 0.8f;
    /// <summary>
    /// The f2.
    /// </summary>
    public float f2 = 0.8f;
    /// <summary>
    /// The f3.
    /// </summary>
    public float f3 = 0.45f;
    /// <summary>
    /// The color.
    /// </summary>
    private Color color = new Color(1, 1, 1, 0);
    /// <summary>
    /// The color2.
    /// </summary>
    private Color color2 = new Color(1, 1, 1, 1);

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // Captures the logo's own RGB so that fades move only alpha, from 0 (color) to 1 (color2).
        color = new Color(logo.color.r, logo.color.g, logo.color.b, 0);
        color2 = new Color(logo.color.r, logo.color.g, logo.color.b, 1);
    }

    /// <summary>
    /// Sets the size.
    /// </summary>
    /// <param name="index">Index.</param>
    void SetSize(int index)
    {
        float size=0;
        if (index == 0)
        {
            // Aspect ratio from the inspector size, e.g. size0 (400, 200) gives 2.
            size =size0.x/size0.y;
        
        }
        else if (index == 1)
        {
            size = size1.x / size1.y;

        }
        else if (index == 2)
        {
            size = size2.x / size2.y;

        }
        logo.texture = texs [index];
        logo.color = logo.color;

        SCwidth = Screen.width;
        SCheight = Screen.height;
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
        // Height follows from the aspect ratio. With a 1920 pixel screen, f1 0.8 and a 2:1 image,
        // the width is 1536 and the height is 768.
        LGheight = LGwidth / size ;
        px = LGwidth / 2;
        py = LGheight / 2;
        // Using the negative half sizes as the inset offset centers the image on the object's
        // screen position; here the inset starts at (-768, -384).
        logo.pixelInset = new Rect (-px, -py, LGwidth, LGheight);
    }
    /// <summary>
    /// Start this instance.
    /// </summary>
    IEnumerator Start ()
    {
        SetSize (0);
        // The fade-in closes only 1% of the remaining gap per fixed step. The 3 second wait, not
        // the end of the fade, decides when the fade-out starts.
        StartCoroutine(Fade (color, color2, 0.01f));
        yield return new WaitForSeconds(3);
       


        // The fade-out closes 10% of the remaining gap per step, ten times the fade-in rate.
        StartCoroutine(Fade (color2,color,0.1f));
        yield return new WaitForSeconds(2);

        SetSize (1);
        StartCoroutine(Fade (color, color2, 0.01f));
        yield return new WaitForSeconds(3);;
       


        StartCoroutine(Fade(color2,color,0.1f));
        yield return new WaitForSeconds(1);
      
        SetSize (2);
        StartCoroutine(Fade (color, color2, 0.01f));
       
        yield return new WaitForSeconds(3);
       

        StartCoroutine(Fade(color2,color,0.1f));

        yield return new WaitForSeconds(2);
         PlayMovies ();

    }

    /// <summary>
    /// Plaies the movies.
    /// </summary>
    void PlayMovies()
    {
        // Writes the isStartPlay key with 2 only when it is absent. Both branches then load Menu.
        if (!PlayerPrefs.HasKey ("isStartPlay")) {

            PlayerPrefs.SetInt ("isStartPlay", 2);
            Application.LoadLevel ("Menu");
        } else {
            Application.LoadLevel ("Menu");
        }
       
    }

    /// <summary>
    /// 渐变.
    /// </summary>
	IEnumerator Fade(Color a,Color b,float speed)
	{
		// On each fixed step, a moves toward b by speed times the remaining difference and is
		// written to the logo. The loop ends when Color's equality test passes.
		while(a!=b)
		{
			yield return new WaitForFixedUpdate();
			a=Color.Lerp(a,b,speed);
			logo.color=a;
		}
	}
	
    /// <summary>
    /// Update this instance.
    /// </summary>
	void Update () {
	
	}
}
