/*
 * Makes the serialized canvas visible on wake and lifts its sorting order so it draws above other
 * canvases, then forces all canvases to refresh at once; the canvas must be assigned in the
 * inspector.
 */
using UnityEngine;

namespace braribexADUnity.VRStandardAssets.Utils
{
    // This script forces UI to be just over the player's view.
    public class VRCameraUI : MonoBehaviour
    {
        [SerializeField]
        private Canvas m_Canvas;                                    // This is used to show the player's reticle and scores in the world space of the scene.


        private void Awake()
        {
            // Enable the canvas and set it's order to maximum so it's always drawn on top of everything else.
            m_Canvas.enabled = true;
            m_Canvas.sortingOrder = 32767;

            // Rebuilds canvas layout and geometry now, so the new order and visibility apply
            // without waiting for the normal end-of-frame canvas update.
            Canvas.ForceUpdateCanvases();
        }
    }
}
