/*
 * Drives an overlay shown during video playback. It switches the canvas and the video quad on and
 * off, draws a progress bar and mm:ss time labels, and shows the skip button on request. It also
 * fades out the ad label over about one second.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace weltaRex
{
    public class VideoScreenCanvas : MonoBehaviour
    {
        public CanvasGroup      canvas;
        public Image            progressImage;
        public Text             currentTimeText;
        public Text             totalTimeText;
        public Button           skipADButton;

        public CanvasGroup      thisIsAD;

        public MeshRenderer     videoQuad;

        /// <summary>
        /// Reused between calls. Only x changes, so the bar scales horizontally while y and z stay
        /// 1.
        /// </summary>
        private Vector3         progressImageScale      = new Vector3(0, 1, 1);

        void Start()
        {
            Hide();
        }

        public void Show()
        {
            canvas.alpha                        = 1;

            videoQuad.enabled                   = true;
        }

        public void Hide()
        {
            canvas.alpha                        = 0;
            
            Utils.HideButton(skipADButton);

            videoQuad.enabled                   = false;
        }

        public void UpdateVideoProgress(float currentTime, float totalTime)
        {
            // For currentTime 30 and totalTime 120, x becomes 0.25. A zero or negative total
            // leaves the bar empty instead of dividing by zero.
            if (totalTime <= 0)
                progressImageScale.x            = 0;
            else
                progressImageScale.x            = currentTime / totalTime;
            
            progressImage.rectTransform.localScale      = progressImageScale;

            // Seconds are truncated to whole numbers, so 125.7 gives 125, shown as 02:05.
            currentTimeText.text            = string.Format("{0:d2}:{1:d2}", ((Int32)currentTime / 60), ((Int32)currentTime % 60));
            totalTimeText.text              = string.Format("{0:d2}:{1:d2}", ((Int32)totalTime / 60), ((Int32)totalTime % 60));
        }

        public void ShowSkipADButton()
        {
            Utils.ShowButton(skipADButton);
        }

        public void HideThisIsAD()
        {
            StartCoroutine(DoHideThisIsAD());
        }

        private IEnumerator DoHideThisIsAD()
        {
            const Single MILLIS_30	                    = 0.0333f;
		    const Single FACTOR	                        = MILLIS_30;

		    WaitForSeconds updateInterval               = new WaitForSeconds(MILLIS_30);

		    Single alpha			                    = 1;
			
			// Alpha drops by 0.0333 after each 0.0333 s wait. After 30 steps it is 0.001, so the
			// 31st step goes below zero and is clamped to 0, which ends the loop after about one
			// second.
			while (0 < alpha)
			{
				alpha			                        -= FACTOR;
                
				if (alpha < 0)
				    thisIsAD.alpha                      = 0;
				else
				    thisIsAD.alpha                      = alpha;

				yield return updateInterval;
			}
        }
    }
}
