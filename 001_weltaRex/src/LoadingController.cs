/*
 * Runs the loading scene, loading the first game scene in the background while fetching and
 * playing one video ad. Start wires a LoadingADPlayerVideo to the scene's canvases and textures,
 * lowers the background loading priority and initialises ADController; DoStart waits for the first
 * Update before loading and fetching. UpdateLoadingStatus waits for the base class's loading
 * check, then goes straight to the next scene if the fetch failed or no ad is playing yet, and
 * otherwise switches on the start-game controls. OnDestroy releases the player and ADController
 * and restores the priority.
 */
using System.Collections;

namespace weltaRex
{
    public class LoadingController : LoadingControllerBase, IFetchADListener, ILoadingADPlayerListener
    {
        public VideoScreenCanvas videoScreenCanvas;
        public GameLoadingCanvas gameLoadingCanvas;
        public VideoTexture videoTexture;
        public VideoVisionTrackingBase videoVisionTracking;

        private LoadingADPlayerVideo adPlayer;
        private AD targetAD;
        private bool isSceneVisible;
        private bool isADSkipped;
        private bool isGameStarted;
        private bool isFetchADFailed;
        private bool isADPlaying;
        private UnityEngine.WaitForSeconds checkInterval = new UnityEngine.WaitForSeconds(0.1f);
        private UnityEngine.ThreadPriority originalBackgroundLoadingPriority;

        public override void OnSkipAD()
        {
            // The flag makes this run once; the skip tracker gets the played time, then the scene
            // activates at once if it is ready, and otherwise the player is told to handle the
            // skip.
            if (!isADSkipped)
            {
                isADSkipped = true;
                var adPlayedTime = adPlayer.GetADPlayedTime();
                ADLogger.Instance.I("[LoadingController] skip ad, ad is played for "
                    + adPlayedTime + " seconds");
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
            // Runs once; the played time is logged only when the ad was not skipped.
            if (!isGameStarted)
            {
                isGameStarted = true;
                ADLogger.Instance.I("[LoadingController] start game"
                    + (isADSkipped ? "" :
                        ", video is played for " + adPlayer.GetADPlayedTime() + " seconds"));
                ActivateNextScene();
            }
        }

        public void OnFetchCompleted(ADFetcherResponse response)
        {
            // Each failure sets isFetchADFailed and returns, and UpdateLoadingStatus later reads
            // it to go straight to the next scene.
            if (response.GetError() != ADFetcherErrorType.ADFETCHER_ERROR_TYPE_OK)
            {
                ADLogger.Instance.E("[LoadingController] OnFetchCompleted() error:" + response.GetError());
                isFetchADFailed = true;
                return;
            }

            // Only the first ad in the response is used, matching the fetch count of 1 in DoStart.
            var targetAD = response.GetAD(0);
            if (targetAD == null)
            {
                ADLogger.Instance.W("[LoadingController] OnFetchCompleted() no ad?!");
                isFetchADFailed = true;
                return;
            }

            var targetADVideo = targetAD.GetVideo();
            if (targetADVideo == null)
            {
                ADLogger.Instance.W("[LoadingController] OnFetchCompleted() no ad video?!");
                isFetchADFailed = true;
                return;
            }

            this.targetAD = targetAD;
            adPlayer.PlayAD(this.targetAD);
        }

        public void OnPlayingAD()
        {
            // Marks that the ad really is playing, which decides which exit UpdateLoadingStatus
            // takes.
            isADPlaying = true;
            ADController.Instance.HandleADPlayed(targetAD);
        }

        public void OnFinishedPlayingAD()
        {
            // Reaching the end of the ad moves on; ActivateNextScene acts only once LoadScene has
            // created a loading operation.
            ActivateNextScene();
        }

        void Start()
        {
            ADLogger.Instance.I("[LoadingController] Start()");
            adPlayer = new LoadingADPlayerVideo();
            adPlayer.loadingController = this;
            adPlayer.listener = this;
            adPlayer.videoScreenCanvas = videoScreenCanvas;
            adPlayer.gameLoadingCanvas = gameLoadingCanvas;
            adPlayer.videoTexture = videoTexture;
            adPlayer.videoVisionTracking = videoVisionTracking;
            originalBackgroundLoadingPriority = UnityEngine.Application.backgroundLoadingPriority;
            UnityEngine.Application.backgroundLoadingPriority = UnityEngine.ThreadPriority.Low;
            ADController.Instance.Init(LoadingConfig.Instance.AD_ID.Trim());
            StartCoroutine(DoStart());
        }
        private IEnumerator DoStart()
        {
            // Update sets isSceneVisible, so this waits in 0.1 s steps until the first frame has
            // run before starting the load and the fetch.
            do
            {
                yield return checkInterval;
            } while (!isSceneVisible);

            ADLogger.Instance.I("[LoadingController] DoStart()");
            LoadScene(LoadingConfig.Instance.FirstSceneName);
            ADController.Instance.FetchVideo(LoadingConfig.Instance.Position_ID.Trim(), 1, this);
            StartCoroutine(UpdateLoadingStatus());
        }

        void Update()
        {
            isSceneVisible = true;
            ADController.Instance.Update();
        }

        void OnDestroy()
        {
            adPlayer.OnDestroy();
            ADController.Instance.Deinit();
            UnityEngine.Application.backgroundLoadingPriority = originalBackgroundLoadingPriority;
        }

        private IEnumerator UpdateLoadingStatus()
        {
            gameLoadingCanvas.StartUpdateLoadingStatus();

            // Polls every 0.1 s until the scene load is ready and the minimum loading time has
            // passed.
            while (!IsLoadingCompleted())
            {
                yield return checkInterval;
            }

            if (isFetchADFailed)
            {
                ADLogger.Instance.W("[LoadingController] loading completed, but failed to fetch ad, activate next scene directly");
                ActivateNextScene();
            }
            else if (isADPlaying)
            {
                // With the ad playing, the loading animation stops, the player is told loading is
                // done and the start-game controls turn on, leaving the switch to OnStartGame,
                // OnSkipAD or the end of the ad.
                gameLoadingCanvas.StopUpdateLoadingStatus();
                adPlayer.OnLoadingComplete();

                startGameControllers.ForEach((IStartGameController controller) => {
                    controller.SetActive(true);
                });
            }
            else
            {
                ADLogger.Instance.W("[LoadingController] loading completed, but ad is not playing yet, activate next scene directly");
                ActivateNextScene();
            }
        }
    }
}
