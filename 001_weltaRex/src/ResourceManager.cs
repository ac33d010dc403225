/*
 * Lazily loads loading-screen sprites and dot textures from Resources on first request and returns
 * the cached object on later calls.
 */
using UnityEngine;

namespace weltaRex
{
    static class ResourceManager
    {
        /// <summary>
        /// Index i loads the file numbered i + 1 in two digits, so 0 loads Comp GameLoading_01 and
        /// 54 loads Comp GameLoading_55. Indices outside 0 to 54 throw.
        /// </summary>
        static Sprite[] loadingIndicatorImageSprites = new Sprite[55];
        static Texture dotTexture0;
        static Texture dotTexture1;
        /// <summary>
        /// Index i from 0 to 5 loads AC-star-i; other indices throw.
        /// </summary>
        static Sprite[] starSprites = new Sprite[6];

        internal static Sprite GetLoadingIndicatorImageSprite(int i)
        {
            // A load that returns null leaves the slot empty, so it is tried again on the next
            // call.
            if (loadingIndicatorImageSprites[i] == null)
            {
                loadingIndicatorImageSprites[i] = Resources.Load<Sprite>(string.Format("Sprites/Comp GameLoading_{0:D2}", i + 1));
            }
            return loadingIndicatorImageSprites[i];
        }

        internal static int GetLoadingIndicatorImageSpriteLength()
        {
            return loadingIndicatorImageSprites.Length;
        }

        internal static Texture GetDotTexture0()
        {
            if (dotTexture0 == null)
            {
                dotTexture0 = Resources.Load<Texture>("Textures/Dot Dot Dot 0");
            }
            return dotTexture0;
        }

        internal static Texture GetDotTexture1()
        {
            if (dotTexture1 == null)
            {
                dotTexture1 = Resources.Load<Texture>("Textures/Dot Dot Dot 1");
            }
            return dotTexture1;
        }

        internal static Sprite GetStarSprite(int i)
        {
            if (starSprites[i] == null)
            {
                starSprites[i] = Resources.Load<Sprite>("Sprites/AC-star-" + i);
            }
            return starSprites[i];
        }
    }
}
