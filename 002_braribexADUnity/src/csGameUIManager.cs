/*
 * Manages a full-screen black overlay used for transitions on top of the shared UI manager base.
 * Awake finds the overlay Image, and Init records its opaque and clear colours and hides it.
 * StartBlackFade then fades to black, holds, and fades back. Start and InitxmMenu both restore the
 * saved volume before calling Init.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class csGameUIManager : xmUIManagerBase {

	public static csGameUIManager instance;

	public Image FadeBlack;
	Color OriColor;
	Color NoAlpha;

	void Awake()
	{
		instance = this;
		// Needs a child named PanelTranslating that carries an Image; if the child is not found,
		// the chained GetComponent call throws.
		FadeBlack = transform.FindChild("PanelTranslating").GetComponent<Image>();
	}
	public void InitxmMenu()
	{
		if(PlayerPrefs.HasKey("volume") == true)
		{
			// Volume is saved as an integer, so only whole values such as 0 or 1 come back.
			AudioListener.volume = (float)PlayerPrefs.GetInt("volume");
		}
		Init();
		FadeManager.Instance.FadeIn();
	}
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("volume") == true)
		{
			AudioListener.volume = (float)PlayerPrefs.GetInt("volume");
		}
		Init();
	}

	void Init()
	{
		// Init must run before StartBlackFade: both colours start as all zero, which would leave
		// the fade invisible.
		OriColor = new Color(FadeBlack.color.r,FadeBlack.color.g,FadeBlack.color.b,1);
		NoAlpha = new Color(FadeBlack.color.r,FadeBlack.color.g,FadeBlack.color.b,0);
		
		FadeBlack.color = NoAlpha;
		FadeBlack.enabled = false;

		if(m_menuType == MENUTYPE.InGame)
		{
			Debug.Log("aaa");
			OpenPage(m_menuType, Btn_Back);
		}
	}

	public void StartBlackFade()
	{
		FadeBlack.enabled = true;
		StartCoroutine(FadeForPosTrans());
	}
	IEnumerator FadeForPosTrans()
	{
		
		float FadeTimer = 0.0f;
		float FadeinTime = 0.5f;
		float FadeoutTime = 0.5f;
		
		// Color.Lerp clamps its factor, so the frame that pushes FadeTimer past 0.5 lands exactly
		// on the opaque colour. At 50 frames per second that takes about 25 frames, and the whole
		// effect lasts about 2 seconds with the 1 second hold.
		while(FadeTimer < FadeinTime)
		{
			FadeTimer += Time.deltaTime;
			FadeBlack.color = Color.Lerp(NoAlpha, OriColor, FadeTimer / FadeinTime);
			yield return null;		
		}
		yield return new WaitForSeconds(1.0f);
		FadeTimer = 0.0f;
		while(FadeTimer < FadeoutTime)
		{
			FadeTimer += Time.deltaTime;
			FadeBlack.color = Color.Lerp(OriColor,NoAlpha, FadeTimer / FadeoutTime);
			yield return null;		
		}
		FadeBlack.enabled = false;
		
	}
}
