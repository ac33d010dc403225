/*
 * Drives the loading screen. Start fills the game's image and texts from LoadingConfig and hides
 * the dots and the start button. StartUpdateLoadingStatus runs the spinner and dot animations as
 * coroutines, and StopUpdateLoadingStatus ends them, hides the status parts and shows the start
 * button with a looping glow. The shared continueUpdateLoadingStatus flag is each animation's loop
 * condition, checked once per frame it shows. The start button appears only while it is marked
 * visible and the canvas alpha is nonzero, so SetAlpha and SetStartButtonVisible both run that
 * check again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace weltaRex
{
    public class GameLoadingCanvas : MonoBehaviour
    {
        public Image gameImage;
        public Text gameTitleText;
        public Text gameProviderText;
        public Text gameReleaseText;
        public CanvasGroup canvas;
        public Image loadingIndicatorImage;
        public CanvasGroup loadingStatusCanvas;
        public RawImage[] loadingDots;
        public Button startButton;
        public CanvasGroup startButtonGlow;
        private bool continueUpdateLoadingStatus;

        void Start()
        {
            gameImage.sprite = LoadingConfig.Instance.AppImage;
            gameTitleText.text = LoadingConfig.Instance.AppTitle;
            gameProviderText.text = LoadingConfig.Instance.AppProvider;
            gameReleaseText.text = LoadingConfig.Instance.AppRelease;

            HideLoadingDots();
            SetStartButtonVisible(false);
        }

        /// <summary>
        /// Checks the start button again after the alpha change, so a fully transparent canvas
        /// hides it and fading back in shows it again if it is marked visible.
        /// </summary>
        public virtual void SetAlpha(float alpha)
        {
            canvas.alpha = alpha;
            RefreshStartButton();
        }

        public virtual void StartUpdateLoadingStatus()
        {
            continueUpdateLoadingStatus = true;
            StartCoroutine(UpdateLoadingIndicatorImage());
            StartCoroutine(UpdateLoadingDots());
        }

        public virtual void StopUpdateLoadingStatus()
        {
            continueUpdateLoadingStatus = false;
            HideLoadingStatusCanvas();
            HideLoadingIndicator();
            SetStartButtonVisible(true);
            StartCoroutine(ShowStartButtionGlow());
        }

        private IEnumerator UpdateLoadingIndicatorImage()
        {
            int loadingIndicatorImageSpriteLength = ResourceManager.GetLoadingIndicatorImageSpriteLength();
            WaitForSeconds updateInterval = new WaitForSeconds(0.0333f);
            // Steps through the indicator sprites at about 30 frames a second, wrapping with the
            // modulo; with 12 sprites, step 13 shows sprite 1.
            for (int step = 0; continueUpdateLoadingStatus; step++)
            {
                loadingIndicatorImage.sprite = ResourceManager.GetLoadingIndicatorImageSprite(step % loadingIndicatorImageSpriteLength);
                yield return updateInterval;
            }
        }
        private IEnumerator UpdateLoadingDots()
        {
            // The dots appear only after the loading status has run for one second.
            yield return new WaitForSeconds(1.0f);

            Texture dotTexture0 = ResourceManager.GetDotTexture0();
            Texture dotTexture1 = ResourceManager.GetDotTexture1();
            WaitForSeconds updateInterval = new WaitForSeconds(0.5f);
            int step = 0;
            while (continueUpdateLoadingStatus)
            {
                // Steps 1 to 3 reveal the dots one at a time, each lit as it appears and the
                // previous one dimmed; after that step % 3 moves the lit dot, so step 4 lights dot
                // 0, step 5 dot 1 and step 6 dot 2, every half second.
                switch (++step)
                {
                    case 1:
                        loadingDots[0].enabled = true;
                        loadingDots[0].texture = dotTexture1;
                        break;
                    case 2:
                        loadingDots[0].texture = dotTexture0;
                        loadingDots[1].enabled = true;
                        loadingDots[1].texture = dotTexture1;
                        break;
                    case 3:
                        loadingDots[1].texture = dotTexture0;
                        loadingDots[2].enabled = true;
                        loadingDots[2].texture = dotTexture1;
                        break;

                    default:
                        switch (step % 3)
                        {
                            case 1:
                                loadingDots[0].texture = dotTexture1;
                                loadingDots[1].texture = dotTexture0;
                                loadingDots[2].texture = dotTexture0;
                                break;
                            case 2:
                                loadingDots[0].texture = dotTexture0;
                                loadingDots[1].texture = dotTexture1;
                                loadingDots[2].texture = dotTexture0;
                                break;
                            case 0:
                                loadingDots[0].texture = dotTexture0;
                                loadingDots[1].texture = dotTexture0;
                                loadingDots[2].texture = dotTexture1;
                                break;
                        }
                        break;
                }
                yield return updateInterval;
            }
        }

        private void HideLoadingStatusCanvas()
        {
            loadingStatusCanvas.alpha = 0;
        }

        private void HideLoadingIndicator()
        {
            loadingIndicatorImage.enabled = false;
        }

        private void HideLoadingDots()
        {
            foreach (RawImage loadingDot in loadingDots)
            {
                loadingDot.enabled = false;
            }
        }

        private IEnumerator ShowStartButtionGlow()
        {
            WaitForSeconds updateInterval = new WaitForSeconds(0.0333f);
            // Thirty entries at about 30 frames a second make one glow pulse of roughly a second
            // that rises to 0.75, holds, and fades back to 0.
            float[] alphaTable = new float[]{0, 0.03f, 0.21f, 0.41f, 0.53f,
            0.6f, 0.65f, 0.69f, 0.71f, 0.73f,0.74f, 0.75f, 0.75f, 0.75f, 0.75f,
            0.75f, 0.75f, 0.75f, 0.74f, 0.73f,0.71f, 0.69f, 0.65f, 0.6f, 0.53f,
            0.41f, 0.19f, 0.03f, 0, 0};
            // The loop has no exit condition, so the pulse repeats for as long as the coroutine
            // runs.
            for (int frame = 0; ; frame++)
            {
                startButtonGlow.alpha = alphaTable[frame % alphaTable.Length];
                yield return updateInterval;
            }
        }

        private bool isStartButtonVisible;
        private void SetStartButtonVisible(bool isVisible)
        {
            isStartButtonVisible = isVisible;
            RefreshStartButton();
        }

        private void RefreshStartButton()
        {
            // Both conditions are needed; the visible flag alone would show the button on a
            // transparent canvas.
            if (isStartButtonVisible && canvas.alpha != 0)
            {
                Utils.ShowButton(startButton);
            }
            else
            {
                Utils.HideButton(startButton);
            }
        }
    }
}
