/*
 * Runs a loading screen that fetches one ad of mixed type and plays it as a flat video, a 360
 * video or a 3D model, choosing the player from the ad's type. Start sets up both video textures,
 * lowers the background loading priority, initialises ADController and starts DoStart. DoStart
 * waits for the first Update, requests the ad and starts the UpdateLoadingStatus poll. The first
 * scene is loaded through OnAction with Action_LoadNextScene: at once for both video types and on
 * every failure, but not when a 3D model ad plays. Once loading completes, the shared flags decide
 * whether the next scene is activated or the start-game controllers are shown.
 */
using System.Collections;
using UnityEngine;

namespace weltaRex
{
    public class UnifiedLoadingController : LoadingControllerBase, IFetchADListener, ILoadingADPlayerListener
    {
        // Inspector settings
        public GameLoadingCanvas gameLoadingCanvas;
        public VideoScreenCanvas videoScreenCanvas;
        public VideoTexture videoTexture;
        public VideoVisionTrackingBase videoVisionTracking;
        /// <summary>
        /// Components enabled only for a flat video ad.
        /// </summary>
        public MonoBehaviour[] loadingComponents;

        public ControllerCanvas controllerCanvas;
        public CanvasGroup thisIsAD;
        public GameObject baseSceneObject;

        public VideoTexture360 videoTexture360;
        /// <summary>
        /// Components enabled only for a 360 video ad.
        /// </summary>
        public MonoBehaviour[] loadingComponents360;

        /// <summary>
        /// Components enabled only for a 3D model ad.
        /// </summary>
        public MonoBehaviour[] loadingComponents3DModel;

        // Private variables
        LoadingADPlayerBase adPlayer = new NullLoadingADPlayer();
        /// <summary>
        /// Set just before PlayAD and reported by OnPlayingAD. adPlayer above starts as a
        /// NullLoadingADPlayer, so calls made before an ad arrives go nowhere.
        /// </summary>
        AD targetAD;
        /// <summary>
        /// Set by the first Update; DoStart waits for it.
        /// </summary>
        bool isSceneVisible;
        bool isADSkipped;
        bool isGameStarted;
        bool isFetchADFailed;
        bool isADPlaying;
        /// <summary>
        /// Read in Start and restored in OnDestroy.
        /// </summary>
        ThreadPriority originalBackgroundLoadingPriority;

        /// <summary>
        /// One instance reused by every 0.1 second poll.
        /// </summary>
        WaitForSeconds checkInterval = new WaitForSeconds(0.1f);

        //---------------------------------------------------------------------
        // IStartGameListener
        //---------------------------------------------------------------------

        public override void OnSkipAD()
        {
            // The flag makes the skip tracker fire at most once. If loading has already completed,
            // the next scene is activated. Otherwise only the player is told of the skip.
            if (!isADSkipped)
            {
                isADSkipped = true;
                float adPlayedTime = adPlayer.GetADPlayedTime();
                ADLogger.Instance.I("[UnifiedLoadingController] skip ad, ad is played for " + adPlayedTime + " seconds");
                adPlayer.FireSkipTracker(adPlayedTime);
                if (IsLoadingCompleted())
                {
                    ActivateNextScene();
                }
                else
                {
                    adPlayer.OnSkipAD();
                }
            }
        }

        public override void OnStartGame()
        {
            // Guarded so this path activates the next scene at most once; the played time is
            // logged only when the ad was not skipped.
            if (!isGameStarted)
            {
                isGameStarted = true;
                ADLogger.Instance.I("[UnifiedLoadingController] start game" + (isADSkipped ? "" : (", video is played for " + adPlayer.GetADPlayedTime() + " seconds")));
                ActivateNextScene();
            }
        }

        internal override void OnAction(string action)
        {
            // Starts the first scene load on Action_LoadNextScene, then forwards the action to the
            // current player. Before a real player is chosen, the forward reaches the null player
            // and is dropped.
            ADLogger.Instance.I("[UnifiedLoadingController] OnAction(" + action + ")");
            if (action.Equals("Action_LoadNextScene"))
            {
                LoadScene(LoadingConfig.Instance.FirstSceneName);
            }
            adPlayer.OnAction(action);
        }

        //---------------------------------------------------------------------
        // IFetchADListener
        //---------------------------------------------------------------------
        public void OnFetchCompleted(ADFetcherResponse response)
        {
            // Each early failure sets isFetchADFailed and loads the first scene, so
            // UpdateLoadingStatus can activate it once loading completes.
            if (response.GetError() != ADFetcherErrorType.ADFETCHER_ERROR_TYPE_OK)
            {
                ADLogger.Instance.E("[UnifiedLoadingController] OnFetchCompleted() error:" + response.GetError());
                isFetchADFailed = true;
                OnAction("Action_LoadNextScene");
                return;
            }

            // Only the first ad in the response is used.
            AD ad = response.GetAD(0);
            if (ad == null)
            {
                ADLogger.Instance.W("[UnifiedLoadingController] OnFetchCompleted() no ad?!");
                isFetchADFailed = true;
                OnAction("Action_LoadNextScene");
                return;
            }

            ADType adType = ad.GetADType();
            if (adType == ADType.AD_TYPE_VIDEO)
            {
                // move to scene last time
                OnAction("Action_LoadNextScene");

                // The scene load was started just above, before this check. That OnAction went to
                // the null player, because adPlayer is replaced only further down. A missing video
                // therefore needs no second OnAction call.
                if (ad.GetVideo() == null)
                {
                    ADLogger.Instance.W("[UnifiedLoadingController] OnFetchCompleted() no ad video?!");
                    isFetchADFailed = true;
                    return;
                }

                // Enabled only after the video is confirmed.
                foreach (MonoBehaviour component in loadingComponents)
                {
                    component.enabled = true;
                }

                LoadingADPlayerVideo videoAdPlayer = new LoadingADPlayerVideo();
                videoAdPlayer.loadingController = this;
                videoAdPlayer.listener = this;
                videoAdPlayer.videoScreenCanvas = videoScreenCanvas;
                videoAdPlayer.gameLoadingCanvas = gameLoadingCanvas;
                videoAdPlayer.videoTexture = videoTexture;
                videoAdPlayer.videoVisionTracking = videoVisionTracking;
                adPlayer = videoAdPlayer;
            }
            else if (adType == ADType.AD_TYPE_360VIDEO)
            {
                // move to scene last time
                OnAction("Action_LoadNextScene");

                // Same order as the flat video branch: the load is started first, then the video
                // is checked.
                if (ad.GetVideo() == null)
                {
                    ADLogger.Instance.W("[UnifiedLoadingController] OnFetchCompleted() no ad video?!");
                    isFetchADFailed = true;
                    return;
                }

                foreach (MonoBehaviour component in loadingComponents360)
                {
                    component.enabled = true;
                }

                // Built through the virtual factory so a subclass can supply its own 360 player.
                LoadingADPlayer360Video _360VideoAdPlayer = GetADPlayer360Video();
                _360VideoAdPlayer.loadingController = this;
                _360VideoAdPlayer.listener = this;
                _360VideoAdPlayer.gameLoadingCanvas = gameLoadingCanvas;
                _360VideoAdPlayer.controllerCanvas = controllerCanvas;
                _360VideoAdPlayer.thisIsAD = thisIsAD;
                _360VideoAdPlayer.baseSceneObject = baseSceneObject;
                _360VideoAdPlayer.videoTexture = videoTexture360;
                adPlayer = _360VideoAdPlayer;
            }
            else if (adType == ADType.AD_TYPE_3DMODEL)
            {
                // The 3D model is checked before any scene load. OnAction is called only on
                // failure, so a successful 3D model ad starts no LoadScene here.
                if (ad.Get3DModel() == null)
                {
                    ADLogger.Instance.W("[UnifiedLoadingController] OnFetchCompleted() no ad 3D model?!");
                    isFetchADFailed = true;
                    OnAction("Action_LoadNextScene");
                    return;
                }

                foreach (MonoBehaviour component in loadingComponents3DModel)
                {
                    component.enabled = true;
                }

                // This player receives the flat video references, not the 360 ones.
                LoadingADPlayer3DModel ad3dModelAdPlayer = new LoadingADPlayer3DModel();
                ad3dModelAdPlayer.loadingController = this;
                ad3dModelAdPlayer.listener = this;
                ad3dModelAdPlayer.videoScreenCanvas = videoScreenCanvas;
                ad3dModelAdPlayer.gameLoadingCanvas = gameLoadingCanvas;
                ad3dModelAdPlayer.videoTexture = videoTexture;
                ad3dModelAdPlayer.videoVisionTracking = videoVisionTracking;
                adPlayer = ad3dModelAdPlayer;
            }
            else
            {
                // Any other type is treated as a failed fetch and still starts the scene load.
                ADLogger.Instance.W("[UnifiedLoadingController] OnFetchCompleted() unknown adType, " + adType);
                isFetchADFailed = true;
                OnAction("Action_LoadNextScene");
                return;
            }

            targetAD = ad;
            // targetAD is set first so that an OnPlayingAD callback, even one made inside PlayAD,
            // reports this ad.
            adPlayer.PlayAD(targetAD);
        }

        //---------------------------------------------------------------------
        // ILoadingADPlayerListener
        //---------------------------------------------------------------------
        public void OnPlayingAD()
        {
            // Makes UpdateLoadingStatus keep the ad on screen after loading.
            isADPlaying = true;
            ADController.Instance.HandleADPlayed(targetAD);
        }

        public void OnFinishedPlayingAD()
        {
            // Called without checking IsLoadingCompleted.
            ActivateNextScene();
        }

        //---------------------------------------------------------------------
        // MonoBehaviour
        //---------------------------------------------------------------------

        void Start()
        {
            ADLogger.Instance.I("[UnifiedLoadingController] Start()");
            // Attached at runtime each time Start runs.
            gameObject.AddComponent<AssetBundleActionReporter>();

            // init texture
            videoTexture.Setup();
            // Both textures are set up because the ad type is only known after the fetch.
            videoTexture360.Setup();

            originalBackgroundLoadingPriority = Application.backgroundLoadingPriority;
            // Background loading runs at low priority here; OnDestroy restores the saved value.
            Application.backgroundLoadingPriority = ThreadPriority.Low;
            // init AD controller
            ADController.Instance.Init(LoadingConfig.Instance.AD_ID.Trim());
            StartCoroutine(DoStart());
        }

        IEnumerator DoStart()
        {
            do
            {
                // Always waits at least one 0.1 s interval, then polls until Update has run.
                yield return checkInterval;
            }
            while (isSceneVisible == false);
            ADLogger.Instance.I("[UnifiedLoadingController] DoStart()");
            // The request is not tied to one ad type; OnFetchCompleted reads the type from the
            // answer. No scene load is issued here.
            ADController.Instance.FetchMixed(LoadingConfig.Instance.Position_ID.Trim(), 1, this);
            StartCoroutine(UpdateLoadingStatus());
        }

        void Update()
        {
            isSceneVisible = true;
            // ADController.Update is driven from this component every frame.
            ADController.Instance.Update();
        }

        void OnDestroy()
        {
            // Also runs on the null player when no ad was fetched.
            adPlayer.OnDestroy();

            // deinit AD controller
            ADController.Instance.Deinit();
            Application.backgroundLoadingPriority = originalBackgroundLoadingPriority;
        }

        //---------------------------------------------------------------------
        // protected methods
        //---------------------------------------------------------------------

        internal virtual LoadingADPlayer360Video GetADPlayer360Video()
        {
            // Default 360 player; a subclass may override it.
            return new LoadingADPlayer360Video();
        }

        //---------------------------------------------------------------------
        // private methods
        //---------------------------------------------------------------------

        IEnumerator UpdateLoadingStatus()
        {
            // Polls every 0.1 s until loading completes, then takes one of three endings.
            gameLoadingCanvas.StartUpdateLoadingStatus();
            while (IsLoadingCompleted() == false)
            {
                yield return checkInterval;
            }

            // A failed fetch returns before PlayAD, so this branch and the playing branch never
            // both apply.
            if (isFetchADFailed)
            {
                ADLogger.Instance.W("[UnifiedLoadingController] loading completed, but failed to fetch ad, activate next scene directly");
                ActivateNextScene();
            }
            else if (isADPlaying)
            {
                // With the ad playing, the loading status stops, the player is told that loading
                // is done and every start-game controller is shown.
                gameLoadingCanvas.StopUpdateLoadingStatus();
                adPlayer.OnLoadingComplete();
                startGameControllers.ForEach((IStartGameController controller) =>
                {
                    controller.SetActive(true);
                });
            }
            else
            {
                // ad is not played yet, just move to normal scene
                ADLogger.Instance.W("[UnifiedLoadingController] loading completed, but ad is not playing yet, activate next scene directly");
                // Also reached when the fetch has not answered yet.
                ActivateNextScene();
            }
        }
    }
}
