/*
 * Holds the three star sprites of the star prefab, read by CreatStars.
 */
using UnityEngine;

public class xmStarsItem : MonoBehaviour
{
    public dfSprite star1;
    public dfSprite star2;
    public dfSprite star3;
}
