/*
 * Shows a smoothed frames-per-second reading in the Text component on the same object every frame,
 * and toggles that text's visibility with the F key.
 */
using UnityEngine;
using UnityEngine.UI;

namespace braribexADUnity.VRStandardAssets.Utils
{
    // Attach onto a Text UI component for FPS to appear.
    public class VRFPSCounter : MonoBehaviour
    {

        private float m_DeltaTime = 0.0f;               // The change in game time.
        private Text m_Text;                            // Cache off the text component.

        private const float k_SmoothingCoef = 0.1f;     // Coeffecient used to smooth out the result in time.

        private void Start()
        {
            m_Text = GetComponent<Text>();
        }


        private void Update()
        {
            // Exponential moving average: each frame moves a tenth of the way toward the latest
            // frame time, e.g. 0.016 and a 0.026 s frame give 0.017.
            m_DeltaTime += (Time.deltaTime - m_DeltaTime) * k_SmoothingCoef;

            float fps = 1.0f / m_DeltaTime;

            m_Text.text = Mathf.FloorToInt(fps) + " fps";
            if(Input.GetKeyDown(KeyCode.F))
            {
                m_Text.enabled = !m_Text.enabled;
            }
        }
    }
}
