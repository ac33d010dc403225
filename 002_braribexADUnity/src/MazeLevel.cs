/*
 * A level tile in the menu that reads its unlock flag and star count from PlayerPrefs. It shows
 * either the open cube or the locked cube and hides the stars that were not earned. It adds its
 * stars to the menu's totalStars and asks MainMenuManager to start loading when picked.
 */
using UnityEngine;

public class MazeLevel : MonoBehaviour
{
    public int level;
    int starNum;
    public bool isLocked;

    bool isClicked;

    public Transform locked_cube;
    public Transform cube;
    public Transform star_1, star_2, star_3;

    /// <summary>
    /// Looks up child parts by name, so the prefab needs children called locked_cube, cube and
    /// star_1 to star_3.
    /// </summary>
    void Awake()
    {
        locked_cube = transform.FindChild("locked_cube");
        cube = transform.FindChild("cube");
        star_1 = transform.FindChildByName("star_1");
        star_2 = transform.FindChildByName("star_2");
        star_3 = transform.FindChildByName("star_3");
    }

    void ResetScene()
    {
    }

    // Use this for initialization
    void Start()
    {
        // The open cube starts pushed to z 80, and only ActivateLevel brings it to the origin.
        cube.localPosition = new Vector3(0, 0, 80);
        isClicked = false;
        // Level 1 is always open; any other level opens only when LevelLockedStatus_<level> holds
        // 1, and a missing key or any other value keeps it locked.
        if (level == 1)
        {
            isLocked = false;
            ActivateLevel();
        }
        else if (PlayerPrefs.HasKey("LevelLockedStatus_" + level))
        {
            int i = PlayerPrefs.GetInt("LevelLockedStatus_" + level);
            if (i == 1)
            {
                isLocked = false;
                ActivateLevel();
            }
            else
            {
                isLocked = true;
            }
        }
        else
        {
            isLocked = true;
        }

        if (PlayerPrefs.HasKey("LevelStar_" + level))
        {
            starNum = PlayerPrefs.GetInt("LevelStar_" + level);
            MainMenuManager.m_Instance.totalStars += starNum;
        }
        else
        {
            starNum = 0;
        }

        SetStar(starNum);
    }

    /// <summary>
    /// Hides each star above the count, so 2 hides only star_3 and 0 hides all three.
    /// </summary>
    void SetStar(int starNum)
    {
        if (starNum < 1)
            HideStar(star_1);
        if (starNum < 2)
            HideStar(star_2);
        if (starNum < 3)
            HideStar(star_3);
    }

    void HideStar(Transform star)
    {
        star.localPosition = new Vector3(star.localPosition.x, star.localPosition.y, 15);
    }

    public void ActivateLevel()
    {
        // The "button" tag is what lets the menu's raycast pick this tile.
        tag = "button";
        locked_cube.localPosition = new Vector3(0, 0, 80);
        cube.localPosition = new Vector3(0, 0, 0);
    }

    public void LoadLevel()
    {
        // isClicked makes only the first press on an open tile act; selectedLevel is saved for the
        // scene that loads next.
        if (!isLocked && !isClicked)
        {
            MainMenuManager.m_Instance.m_ControllerT.gameObject.SetActive(false);
            isClicked = true;
            MainMenuManager.m_Instance.ReadyToStart();
            PlayerPrefs.SetInt("selectedLevel", level);
        }
    }
}
