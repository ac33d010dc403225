/*
 * Right panel showing video progress as a bar and mm:ss times, plus a skip button. Show, Hide and
 * ActivateSkipAD set flags, and Refresh sets visibility and interactivity from them.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace weltaRex
{
    public class ControllerRightPanel : MonoBehaviour
    {
        public Image videoProgressImage;
        public Text videoCurrentTimeText;
        public Text videoTotalTimeText;
        public Button addFavoriteButton;
        public Button skipADButton;
        public Text skipADAfterTimeText;
        public Text skipADNowText;

        protected bool isVisible;
        protected bool isSkipADActivated;

        /// <summary>
        /// Reused for each progress update; only x changes, while y and z stay 1.
        /// </summary>
        private Vector3 videoProgressImageScale = new Vector3(0f, 1f, 1f);

        private Regex regex = new Regex("\\d+");

        private void Start()
        {

        }

        public void Show()
        {
            this.isVisible = true;
            this.Refresh();
        }

        public void Hide()
        {
            this.isVisible = false;
            this.Refresh();
        }

        public void SetSkipADRemainSecond(int remainSecond)
        {
            // Replaces every run of digits in the current text with the new count, so a text like
            // "Skip in 5s" becomes "Skip in 4s" and the wording stays.
            this.skipADAfterTimeText.text = regex.Replace(this.skipADAfterTimeText.text, string.Format("{0:d}", remainSecond));
        }

        public void ActivateSkipAD()
        {
            this.isSkipADActivated = true;
            this.Refresh();
        }

        public void UpdateVideoProgress(float currentTime, float totalTime)
        {
            // A zero or negative total leaves the bar empty instead of dividing by zero.
            if (totalTime <= 0f)
            {
                this.videoProgressImageScale.x = 0f;
            }
            else
            {
                // Fraction of the bar's width; for example, 30 of 120 s gives 0.25.
                this.videoProgressImageScale.x = currentTime / totalTime;
            }
            this.videoProgressImage.GetComponent<RectTransform>().localScale = this.videoProgressImageScale;
            // Whole minutes and leftover seconds, truncated: 125.7 s gives 02:05.
            this.videoCurrentTimeText.text = string.Format("{0:d2}:{1:d2}", (int)(currentTime / 60f), (int)(currentTime % 60f));
            this.videoTotalTimeText.text   = string.Format("{0:d2}:{1:d2}", (int)(totalTime / 60f), (int)(totalTime % 60f));
        }

        protected virtual void Refresh()
        {
            if (this.isVisible == true)
            {
                // The favourite button is hidden in both states.
                Utils.HideButton(this.addFavoriteButton);
                Utils.ShowButton(this.skipADButton);
                // Before activation the button shows but cannot be pressed, and the countdown text
                // takes the place of the skip-now text.
                if (this.isSkipADActivated == true)
                {
                    this.skipADButton.interactable = true;
                    this.skipADAfterTimeText.enabled = false;
                    this.skipADNowText.enabled = true;
                }
                else
                {
                    this.skipADButton.interactable = false;
                    this.skipADAfterTimeText.enabled = true;
                    this.skipADNowText.enabled = false;
                }
            }
            else
            {
                Utils.HideButton(this.addFavoriteButton);
                Utils.HideButton(this.skipADButton);
            }
        }
    }
}
