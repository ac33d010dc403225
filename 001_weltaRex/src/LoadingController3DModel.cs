/*
 * Runs a loading screen that fetches one 3D model ad and plays it through a single
 * LoadingADPlayer3DModel, which Start builds and wires up. DoStart does not load a scene.
 * LoadScene runs only when OnAction receives Action_LoadNextScene, and OnFetchCompleted sends that
 * action itself on every failure. DoStart waits for the first Update, requests the ad and starts
 * the UpdateLoadingStatus poll, while the player reports back through OnPlayingAD and
 * OnFinishedPlayingAD. Once loading completes, the shared flags decide whether the next scene is
 * activated or the start-game controllers are shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace weltaRex
{
    public class LoadingController3DModel : LoadingControllerBase, IFetchADListener, ILoadingADPlayerListener
    {
        // Inspector settings
        public VideoScreenCanvas videoScreenCanvas;
        public GameLoadingCanvas gameLoadingCanvas;
        public VideoTexture videoTexture;
        public VideoVisionTrackingBase videoVisionTracking;

        // Private variables
        LoadingADPlayer3DModel adPlayer;
        /// <summary>
        /// Set before PlayAD so that OnPlayingAD, even if called inside PlayAD, reports this ad.
        /// adPlayer above has no default and exists only after Start.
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
                ADLogger.Instance.I("[LoadingController3DModel] skip ad, ad is played for " + adPlayedTime + " seconds");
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
                ADLogger.Instance.I("[LoadingController3DModel] start game" + (isADSkipped ? "" : (", video is played for " + adPlayer.GetADPlayedTime() + " seconds")));
                ActivateNextScene();
            }
        }

        internal override void OnAction(string action)
        {
            // Every action is logged and forwarded to the player, and Action_LoadNextScene also
            // calls LoadScene before the forward.
            ADLogger.Instance.I("[LoadingController3DModel] OnAction(" + action + ")");
            if (action.Equals("Action_LoadNextScene"))
            {
                LoadScene(LoadingConfig.Instance.FirstSceneName);
            }
            // Needs adPlayer, which is only created in Start.
            adPlayer.OnAction(action);
        }

        //---------------------------------------------------------------------
        // IFetchADListener
        //---------------------------------------------------------------------
        public void OnFetchCompleted(ADFetcherResponse response)
        {
            // Each failure sets isFetchADFailed and starts the scene load through OnAction,
            // because nothing else in this class calls LoadScene. UpdateLoadingStatus then
            // activates the next scene once loading completes.
            if (response.GetError() != ADFetcherErrorType.ADFETCHER_ERROR_TYPE_OK)
            {
                ADLogger.Instance.E("[LoadingController3DModel] OnFetchCompleted() error:" + response.GetError());
                isFetchADFailed = true;
                OnAction("Action_LoadNextScene");
                return;
            }

            AD ad = response.GetAD(0);
            if (ad == null)
            {
                ADLogger.Instance.W("[LoadingController3DModel] OnFetchCompleted() no ad?!");
                isFetchADFailed = true;
                OnAction("Action_LoadNextScene");
                return;
            }

            // Only the presence of a 3D model is checked; the ad type is not read.
            if (ad.Get3DModel() == null)
            {
                ADLogger.Instance.W("[LoadingController3DModel] OnFetchCompleted() no ad 3D model?!");
                isFetchADFailed = true;
                OnAction("Action_LoadNextScene");
                return;
            }

            targetAD = ad;
            // No components are enabled and no player is built here; the player made in Start is
            // reused.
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
            ADLogger.Instance.I("[LoadingController3DModel] Start()");
            // Attached at runtime each time Start runs.
            gameObject.AddComponent<AssetBundleActionReporter>();

            // init variables
            adPlayer = new LoadingADPlayer3DModel();
            // The player is wired before any fetch, so OnAction, OnSkipAD and OnDestroy can reach
            // it as soon as Start has run.
            adPlayer.loadingController = this;
            adPlayer.listener = this;
            adPlayer.videoScreenCanvas = videoScreenCanvas;
            adPlayer.gameLoadingCanvas = gameLoadingCanvas;
            adPlayer.videoTexture = videoTexture;
            adPlayer.videoVisionTracking = videoVisionTracking;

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
            ADLogger.Instance.I("[LoadingController3DModel] DoStart()");
            // request a 3D model AD
            ADController.Instance.Fetch3DModel(LoadingConfig.Instance.Position_ID.Trim(), 1, this);
            // Polling starts right after the request; no scene load is issued on this path.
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
            // Relies on Start having created adPlayer.
            adPlayer.OnDestroy();

            // deinit AD controller
            ADController.Instance.Deinit();
            Application.backgroundLoadingPriority = originalBackgroundLoadingPriority;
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

            // isFetchADFailed and isADPlaying never both hold, since a failed fetch returns before
            // PlayAD.
            if (isFetchADFailed)
            {
                ADLogger.Instance.W("[LoadingController3DModel] loading completed, but failed to fetch ad, activate next scene directly");
                ActivateNextScene();
            }
            else if (isADPlaying)
            {
                // With the ad playing, the loading status stops, the player is told loading is
                // done and the start-game controllers are shown.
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
                ADLogger.Instance.W("[LoadingController3DModel] loading completed, but ad is not playing yet, activate next scene directly");
                // Also reached when the fetch has not answered yet.
                ActivateNextScene();
            }
        }
    }
}
