/*
 * Left panel showing the app's image and title with a loading state: a looping sprite spinner and
 * loading text until CompleteLoading, then ready text and a start button. Show, Hide and
 * CompleteLoading only set flags and call Refresh, which sets each element's visibility from those
 * two flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace weltaRex
{
    public class ControllerLeftPanel : MonoBehaviour
    {
        public Image gameImage;
        public Text gameTitleText;
        public Image gameLoadingIndicatorImage;
        public Text gameLoadingText;
        public Text gameLoadingReadyText;
        public Button gameStartButton;

        /// <summary>
        /// Ensures repeated Show calls start the spinner coroutine only once.
        /// </summary>
        private bool isAlreadyShown;

        /// <summary>
        /// Protected so subclasses can read both flags in their Refresh overrides.
        /// </summary>
        protected bool isVisible;
        protected bool isLoadingCompleted;

        private void Start()
        {
            this.gameImage.sprite      = LoadingConfig.Instance.AppImage;
            this.gameTitleText.text    = LoadingConfig.Instance.AppTitle;
        }

        public virtual void Show()
        {
            this.isVisible = true;
            if(this.isAlreadyShown == false)
            {
                this.isAlreadyShown = true;
                base.StartCoroutine(this.UpdateLoadingIndicatorImage());
            }
            this.Refresh();
        }

        public virtual void Hide()
        {
            this.isVisible = false;
            this.Refresh();
        }

        public virtual void CompleteLoading()
        {
            this.isLoadingCompleted = true;
            this.Refresh();
        }

        private IEnumerator UpdateLoadingIndicatorImage()
        {
            int loadingIndicatorImageSpriteLength = ResourceManager.GetLoadingIndicatorImageSpriteLength();
            // About 30 frames per second.
            const float updateDuration = 0.0333f;
            YieldInstruction updateInterval = new WaitForSeconds(updateDuration);
            int step = 0;
            // Ends once loading completes, whether or not the panel is visible; Hide does not stop
            // it.
            while (this.isLoadingCompleted == false)
            {
                // Cycles through the sprites; for example, with 12 sprites, step 13 shows sprite
                // 1. A count of 0 would make the modulo throw DivideByZeroException.
                this.gameLoadingIndicatorImage.sprite = ResourceManager.GetLoadingIndicatorImageSprite(step % loadingIndicatorImageSpriteLength);
                ++step;
                yield return updateInterval;
            }
        }

        protected virtual void Refresh()
        {
            // When hidden, everything is turned off whatever the loading state.
            if (this.isVisible == true)
            {
                if (this.isLoadingCompleted == true)
                {
                    this.gameLoadingIndicatorImage.enabled = false;
                    this.gameLoadingText.enabled = false;
                    this.gameLoadingReadyText.enabled = true;
                    Utils.ShowButton(this.gameStartButton);
                }
                else
                {
                    this.gameLoadingIndicatorImage.enabled = true;
                    this.gameLoadingText.enabled = true;
                    this.gameLoadingReadyText.enabled = false;
                    Utils.HideButton(this.gameStartButton);
                }
            }
            else
            {
                this.gameLoadingIndicatorImage.enabled = false;
                this.gameLoadingText.enabled = false;
                this.gameLoadingReadyText.enabled = false;
                Utils.HideButton(this.gameStartButton);
            }
        }
    }
}
