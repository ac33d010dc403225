/*
 * Keeps one persistent instance across scene loads and mirrors the stored InputMode preference
 * into isHandelModel: 0 means false, any other value true, and a missing key is written as 0.
 */
using UnityEngine;

public class GlobalValue : MonoBehaviour
{
	public static GlobalValue m_Instance = null;
	public static bool isHandelModel = false;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		if (m_Instance == null)
		{
			m_Instance = this;
		}
		else if (m_Instance != this)
		{
			Destroy(gameObject);
			return;
		}

		if (!PlayerPrefs.HasKey("InputMode"))
		{
			SetModel(0);
		}
		else
		{
			if(PlayerPrefs.GetInt("InputMode") == 0)
			{
				isHandelModel = false;
			}
			else
			{
				isHandelModel = true;
			}
		}
	}

	public static void SetModel(int _model)
	{
		PlayerPrefs.SetInt("InputMode", _model);

		if (_model == 0)
		{
			isHandelModel = false;
		}
		else
		{
			isHandelModel = true;
		}
	}
}
