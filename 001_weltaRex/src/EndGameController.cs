#if UNITY_5_3 || UNITY_5_3_OR_NEWER
#define USES_UNITY_SCENE_MANAGER
#endif

using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

#if USES_UNITY_SCENE_MANAGER
using UnityEngine.SceneManagement;
#endif

namespace weltaRex
{
    public class EndGameController : MonoBehaviour, IFetchADListener
    {
        public EndGameSpriteController spriteController;
        public EndGameVideoScreen videoScreen;
        public ADLocalizedText backButtonText;
        public GameObject sceneObject;

        private WaitForSeconds checkInterval = new WaitForSeconds(0.1f);

        private EndGameState currentState;

        private EndGameSprite playingSprite;

        private VideoTexture videoTexture;
        private VideoVisionTrackingBase playingSpriteVideoVisionTracking;
        private VideoVisionTrackingBase videoScreenVideoVisionTracking;
        private float effectiveWatchTime;
        private float lastEffectTimeOfPlayingSprite;
        private float lastEffectTimeOfVideoScreen;

        private Coroutine playVideoCoroutine;
        private Coroutine updateVideoProgressCoroutine;

        private AsyncOperation loadingOperation;
        private bool isSceneVisible;

        private enum EndGameState
        {
            FetchingAD,
            Sprites,
            Video,
        }

        #region IFetchADListener interface

        public void OnFetchCompleted(ADFetcherResponse response)
        {
            if (response.GetError() != ADFetcherErrorType.ADFETCHER_ERROR_TYPE_OK)
            {
                ADLogger.Instance.E("[EndGameController] OnFetchCompleted() error:" + response.GetError());
                return;
            }
            int adCount = response.GetADCount();
            if (adCount < 3)
            {
                ADLogger.Instance.W("[EndGameController] OnFetchCompleted() no enough ad?! " + adCount);
                return;
            }
            AD ad1 = response.GetAD(0);
            AD ad2 = response.GetAD(1);
            AD ad3 = response.GetAD(2);
            this.spriteController.SetAD(ad1, ad2, ad3);

            this.ChangeToState(EndGameState.Sprites);
        }

        #endregion

        #region Unity MonoBehaviour lifecycle funtions

        private void Start()
        {
            this.spriteController.FocusChanged += this.SpriteController_FocusChanged;
            this.spriteController.VideoScaleButtonClicked += this.SpriteController_VideoScaleButtonClicked;
            this.spriteController.TagButtonClicked += this.SpriteController_TagButtonClicked;
            this.videoScreen.TagButtonClicked += this.VideoScreen_TagButtonClicked;
            this.videoScreenVideoVisionTracking = this.videoScreen.videoVisionTracking;

            this.ChangeToState(EndGameState.FetchingAD);
            ADController.Instance.Init(EndGameConfig.Instance.AD_ID.Trim());

            this.StartCoroutine(this.PlaceSceneObject());

            this.StartCoroutine(this.DoStart());
        }

        private IEnumerator PlaceSceneObject()
        {
            yield return null;
            Vector3 eulerAngles = new Vector3(0, Camera.main.transform.rotation.eulerAngles.y, 0);
            this.sceneObject.transform.Rotate(eulerAngles, Space.World);
        }

        private IEnumerator DoStart()
        {
            do
            {
                yield return this.checkInterval;
            }
            while (!this.isSceneVisible);

            ADLogger.Instance.I("[EndGameController] DoStart()");

            string nextSceneName = EndGameConfig.Instance.NextSceneName;
            if (string.IsNullOrEmpty(nextSceneName))
            {
                ADLogger.Instance.E("[EndGameController] next scene name is not set in EndGameConfig");
            }
            else
            {
#if USES_UNITY_SCENE_MANAGER
                this.loadingOperation = SceneManager.LoadSceneAsync(nextSceneName);
                this.loadingOperation.allowSceneActivation = false;
#else
                this.loadingOperation = Application.LoadLevelAsync(nextSceneName);
                this.loadingOperation.allowSceneActivation = false;
#endif
            }

            ADController.Instance.FetchEndGame(EndGameConfig.Instance.Position_ID.Trim(), 3, this);
        }

        private void Update()
        {
            this.isSceneVisible = true;
            ADController.Instance.Update();
        }

        private void OnDestroy()
        {
            ADController.Instance.Deinit();
        }

        #endregion

        #region Event handlers

        public void OnClickBackButton()
        {
            ADLogger.Instance.I("[EndGameController] back button clicked, current state is " + this.currentState);
            if (this.currentState == EndGameState.FetchingAD)
            {
                this.ActivateNextScene();
            }
            else if (this.currentState == EndGameState.Sprites)
            {
                this.ActivateNextScene();
            }
            else if (this.currentState == EndGameState.Video)
            {
                this.ChangeToState(EndGameState.Sprites);
            }
        }

        private void SpriteController_FocusChanged(EndGameSprite sprite)
        {
            ADLogger.Instance.I("[EndGameController] focus changed, " + (sprite == null ? "null" : sprite.name));
            if (sprite != null && this.playingSprite != sprite)
            {
                this.playingSprite = sprite;
                this.playingSpriteVideoVisionTracking = this.playingSprite.videoVisionTracking;

                AD ad = this.playingSprite.GetAD();
                if (ad != null)
                {
                    this.videoScreen.SetGameTitle(ad.GetTitle());
                    this.PlayVideo(ad.GetVideo().GetURL());
                }
            }
        }

        private void SpriteController_VideoScaleButtonClicked(EndGameSprite sprite)
        {
            ADLogger.Instance.I("[EndGameController] sprite's video scale button clicked, " + sprite.name);
            this.ChangeToState(EndGameState.Video);
        }

        private void SpriteController_TagButtonClicked(EndGameSprite sprite)
        {
            ADLogger.Instance.I("[EndGameController] sprite's tag button clicked, " + sprite.name);
        }

        private void VideoScreen_TagButtonClicked()
        {
            ADLogger.Instance.I("[EndGameController] video screen's tag button clicked, " + playingSprite.name);
        }

        #endregion

        #region Private methods

        private void ChangeToState(EndGameState state)
        {
            if (state == EndGameState.FetchingAD)
            {
                this.backButtonText.localizedID = "ID_EndGame_Controller_Close";
                this.backButtonText.LocalizeText();
                this.spriteController.Hide();
                this.videoScreen.Hide();
            }
            else if (state == EndGameState.Sprites)
            {
                this.backButtonText.localizedID = "ID_EndGame_Controller_Close";
                this.backButtonText.LocalizeText();
                this.spriteController.Show();
                this.videoScreen.Hide();
            }
            else if (state == EndGameState.Video)
            {
                this.backButtonText.localizedID = "ID_EndGame_Controller_Back";
                this.backButtonText.LocalizeText();
                this.spriteController.Hide();
                this.spriteController.ClearFocus();
                this.videoScreen.Show();
            }
            this.currentState = state;
        }

        private void ActivateNextScene()
        {
            if (this.loadingOperation == null)
            {
                ADLogger.Instance.I("[EndGameController] no next scene, close app");
                Application.Quit();
            }
            else
            {
                this.loadingOperation.allowSceneActivation = true;
            }
        }

        private void PlayVideo(string videoURL)
        {
            if (this.playVideoCoroutine != null)
            {
                this.StopCoroutine(this.playVideoCoroutine);
                this.playVideoCoroutine = null;
            }
            this.playVideoCoroutine = this.StartCoroutine(this.DoPlayVideo(videoURL));
        }

        private IEnumerator DoPlayVideo(string videoURL)
        {
            //cleanup previous playing video
            this.spriteController.HideAllVideo();
            this.spriteController.HideAllVideoLoading();
            this.videoScreen.HideVideoLoading();
            this.videoScreen.UpdateVideoProgress(0f, 0f);
            if (this.updateVideoProgressCoroutine != null)
            {
                this.StopCoroutine(this.updateVideoProgressCoroutine);
                this.updateVideoProgressCoroutine = null;
            }
            if (this.videoTexture != null)
            {
                GameObject.Destroy(this.videoTexture);
                this.videoTexture = null;
            }

            //create and initialize a new video texture
            this.videoTexture = this.gameObject.AddComponent<VideoTexture>();
            this.videoTexture.colorSpace = this.videoScreen.colorSpace;
            this.videoTexture.associatedRawImages = new RawImage[] {
                this.videoScreen.rawImage,
                this.playingSprite.rawImage
            };

            yield return null;
            this.videoTexture.LoadVideo(videoURL, true);

            //show loading indicator
            this.playingSprite.ShowVideoLoading();
            this.videoScreen.ShowVideoLoading();

            //wait for video start play
            while (!this.videoTexture.IsVideoStart())
            {
                yield return this.checkInterval;
            }

            //get playing sprite's AD object
            AD playingSpriteAD = this.playingSprite.GetAD();
            ADLogger.Instance.I("[EndGameController] video started");
            playingSpriteAD.FireVideoStartedTracking();
            ADController.Instance.HandleADPlayed(playingSpriteAD);

            //show video
            this.playingSprite.ShowVideo();

            //hide loading indicator
            this.playingSprite.HideVideoLoading();
            this.videoScreen.HideVideoLoading();

            this.updateVideoProgressCoroutine = this.StartCoroutine(this.UpdateVideoProgress());

            //wait for video end
            while (!this.videoTexture.IsVideoEnd())
            {
                yield return this.checkInterval;
            }
            float watchTime = this.videoTexture.GetVideoCurrentTime() / 1000f;
            ADLogger.Instance.I("[EndGameController] finish playing video, video is played for " + watchTime);

            //video complete
            VideoADTracker videoADTracker = playingSpriteAD.GetVideoADTracker();
            if (videoADTracker != null)
            {
                ADTracker tracker = videoADTracker.GetCompletedTracker();
                if (tracker != null)
                {
                    tracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, watchTime.ToString());
                    tracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_EFFECTIVE_WATCH_TIME, Math.Min(this.effectiveWatchTime, watchTime).ToString());
                    playingSpriteAD.FireVideoCompletedTracking();
                }
            }
        }

        private IEnumerator UpdateVideoProgress()
        {
            this.effectiveWatchTime = 0f;
            this.lastEffectTimeOfPlayingSprite = this.playingSpriteVideoVisionTracking.GetEffectTotalTime();
            this.lastEffectTimeOfVideoScreen = this.videoScreenVideoVisionTracking.GetEffectTotalTime();

            float previousTime = float.MinValue;
            float currentTime = 0f;
            float totalTime = this.videoTexture.GetVideoLength() / 1000f;
            AD playingSpriteAD = this.playingSprite.GetAD();
            VideoADTracker videoADTracker = playingSpriteAD.GetVideoADTracker();
            VideoADPercentageTracker videoADPercentageTracker = null;
            int previousEffectivePercentage = 0;
            int currentEffectivePercentage = 0;
            int findTrackerBeginIndex = 0;
            int trackerIndex = 0;
            while (!this.videoTexture.IsVideoEnd())
            {
                currentTime = this.videoTexture.GetVideoCurrentTime() / 1000f;
                if (currentTime > previousTime)
                {
                    previousTime = currentTime;
                    this.videoScreen.UpdateVideoProgress(currentTime, totalTime);
                    this.UpdateEffectiveWatchTime(true);

                    currentEffectivePercentage = (int)(this.effectiveWatchTime / totalTime * 100);
                    if (previousEffectivePercentage != currentEffectivePercentage)
                    {
                        previousEffectivePercentage = currentEffectivePercentage;
                        if (videoADTracker != null && videoADTracker.FindPercentageTracker(currentEffectivePercentage, findTrackerBeginIndex, ref trackerIndex, ref videoADPercentageTracker))
                        {
                            findTrackerBeginIndex = trackerIndex + 1;
                            videoADPercentageTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, currentTime.ToString());
                            videoADPercentageTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_EFFECTIVE_WATCH_TIME, Math.Min(this.effectiveWatchTime, currentTime).ToString());
                            playingSpriteAD.FireVideoPercentageTracking(trackerIndex);
                        }
                    }
                }
                else
                {
                    this.UpdateEffectiveWatchTime(false);
                }
                yield return this.checkInterval;
            }
        }

        private void UpdateEffectiveWatchTime(bool isVideoPlaying)
        {
            if (isVideoPlaying)
            {
                if (this.currentState == EndGameState.Sprites)
                {
                    this.playingSpriteVideoVisionTracking.EnableVideoVisionTracking(true);
                    this.videoScreenVideoVisionTracking.EnableVideoVisionTracking(false);

                    var effectTime = this.playingSpriteVideoVisionTracking.GetEffectTotalTime();
                    if (effectTime > this.lastEffectTimeOfPlayingSprite)
                    {
                        this.effectiveWatchTime += (effectTime - this.lastEffectTimeOfPlayingSprite);
                        this.lastEffectTimeOfPlayingSprite = effectTime;
                    }
                }
                else if (this.currentState == EndGameState.Video)
                {
                    this.playingSpriteVideoVisionTracking.EnableVideoVisionTracking(false);
                    this.videoScreenVideoVisionTracking.EnableVideoVisionTracking(true);

                    var effectTime = this.videoScreenVideoVisionTracking.GetEffectTotalTime();
                    if (effectTime > this.lastEffectTimeOfVideoScreen)
                    {
                        this.effectiveWatchTime += (effectTime - this.lastEffectTimeOfVideoScreen);
                        this.lastEffectTimeOfVideoScreen = effectTime;
                    }
                }
            }
            else
            {
                this.playingSpriteVideoVisionTracking.EnableVideoVisionTracking(false);
                this.videoScreenVideoVisionTracking.EnableVideoVisionTracking(false);
            }
        }

        #endregion
    }
}
