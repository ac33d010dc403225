/*
 * Drives a loading scene that plays an ad while the next game scene loads in the background. It
 * switches to that scene when the ad ends, when the ad is skipped, or when loading finishes with
 * no ad playing. Setup stores the ad and the scene name in static fields before this scene starts.
 * Start prepares the scene, and DoStart waits for the first Update before PlayAD picks a player
 * for a video, 360-video or 3D-model ad. The chosen LoadingADPlayerBase calls back through
 * ILoadingADPlayerListener, and UpdateLoadingStatus polls the base class until loading completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// implementation of Expand AD for single video, 360video and ad with 3d objects

// 2017/03/17, foundation step 0, focus on single video first
// 2017/03/28, foundation step 1, add LoadingADPlayer base class
// 2017/03/30, foundation step 1, add support of VideoTexture360 & LoadingADPlayer360Video base calss & make ExpandADSceneController a base class
// 2017/05/19, foundation step 2, add support of 3D model AD

namespace weltaRex
{
    public class ExpandADSceneController : LoadingControllerBase, ILoadingADPlayerListener
    {
        // ex. AD_123
        private static AD targetAD = null;
        // ex. ga_LWT_GameStart
        private static string nextSceneName = "";

        // when Loading LeaveWatching
        internal static void Setup(AD targetAD, string nextSceneName)
        {
            ADLogger.Instance.I("[ExpandADSceneController] Setup()");
            // These fields are static so the values the caller sets survive the load of this
            // scene; PlayAD and OnAction read them.
            ExpandADSceneController.targetAD = targetAD;
            ExpandADSceneController.nextSceneName = nextSceneName;
        }

        /// <summary>
        /// Starts as a NullLoadingADPlayer so calls from OnAction, OnSkipAD and OnDestroy have a
        /// target even when PlayAD sets no player.
        /// </summary>
        private LoadingADPlayerBase adPlayer = new NullLoadingADPlayer();

        private GameLoadingCanvas gameLoadingCanvas;
        public VideoScreenCanvas videoScreenCanvas;
        public VideoTexture videoTexture;
        public VideoVisionTrackingBase videoVisionTracking;
        /// <summary>
        /// Enabled only for plain video ads. PlayAD enables the 360 and 3D-model arrays for their
        /// own ad types.
        /// </summary>
        public MonoBehaviour[] loadingComponents;

        public ControllerCanvas controllerCanvas;
        public CanvasGroup thisIsAD;
        public GameObject baseSceneObject;

        public VideoTexture360 videoTexture360;
        public MonoBehaviour[] loadingComponents360;
        public MonoBehaviour[] loadingComponents3DModel;

        private WaitForSeconds checkInterval = new WaitForSeconds(0.1f); //0.1 sec

        private bool isSceneVisible = false;
        /// <summary>
        /// Set on the first skip, so repeated skip clicks fire the skip tracker and activate the
        /// next scene only once.
        /// </summary>
        private bool isADSkipped = false;
        /// <summary>
        /// Set when the player reports playback. UpdateLoadingStatus uses it to decide whether to
        /// hand over to the player or switch scenes at once.
        /// </summary>
        private bool isADPlaying = false;

        private ThreadPriority originalBackgroundLoadingPriority;

        public override void OnSkipAD()
        {
            if (!isADSkipped)
            {
                // called when userclicked skip button
                isADSkipped = true;
                float playedDurationSec = adPlayer.GetADPlayedTime();
                ADLogger.Instance.I("[ExpandADSceneController] skip ad, ad is played for " + playedDurationSec + " seconds");

                adPlayer.FireSkipTracker(playedDurationSec);

                // The player is told to skip only while loading is still running;
                // ActivateNextScene runs in both cases.
                if (!IsLoadingCompleted())
                {
                    adPlayer.OnSkipAD();
                }

                ActivateNextScene();
            }
        }

        public override void OnStartGame()
        {
            // called when gamectorer finish start game anim
        }

        internal override void OnAction(string action)
        {
            ADLogger.Instance.I("[ExpandADSceneController] OnAction(" + action + ")");
            if (action.Equals("Action_LoadNextScene"))
            {
                // load next scene in background
                LoadScene(nextSceneName);
            }

            // Every action, including Action_LoadNextScene, is also forwarded to the current
            // player.
            adPlayer.OnAction(action);
        }

        public void OnPlayingAD()
        {
            // for tracking
            this.isADPlaying = true;
            // Counts the ad as played in ADController once the player reports that playback began.
            ADController.Instance.HandleADPlayed(targetAD);
        }

        public void OnFinishedPlayingAD()
        {
            // ad play completed, skip ad
            ActivateNextScene();
        }

        private void Start()
        {
            ADLogger.Instance.I("[ExpandADSceneController] Start()");

            // if want to display loading progress on GameLoading, replace this component
            this.gameLoadingCanvas = gameObject.AddComponent<DummyGameLoadingCanvas>();

            // AnimStateDetector finds the reporter added here with FindObjectOfType and uses it to
            // report finished animations.
            AssetBundleActionReporter assetBundleActionReporter = this.gameObject.AddComponent<AssetBundleActionReporter>();

            // Both video textures are set up, whichever ad type arrives later.
            this.videoTexture.Setup();

            this.videoTexture360.Setup();

            this.originalBackgroundLoadingPriority = Application.backgroundLoadingPriority;
            // Background loading is lowered to Low while this scene lives, and OnDestroy restores
            // the saved value.
            Application.backgroundLoadingPriority = ThreadPriority.Low;
            StartCoroutine(DoStart());
        }

        private IEnumerator DoStart()
        {
            do
            {
                yield return this.checkInterval;
            } while (!this.isSceneVisible); // for GearVR's sceneobject

            ADLogger.Instance.I("[ExpandADSceneController] DoStart()");

            // PlayAD runs only after Update has set isSceneVisible at least once. Loading status
            // is watched only after PlayAD.
            PlayAD();

            // loading success or failure, OnTimeout
            StartCoroutine(UpdateLoadingStatus());
        }

        private void Update()
        {
            // Marks that a frame has been updated; DoStart polls this flag.
            this.isSceneVisible = true;
        }

        private void OnDestroy()
        {
            // The player is torn down first, then the background loading priority is restored.
            adPlayer.OnDestroy();
            Application.backgroundLoadingPriority = this.originalBackgroundLoadingPriority;
        }

        /// <summary>
        /// ExpandADSceneController_GearVR overrides this to supply a GearVR player that carries its
        /// scene-object colliders.
        /// </summary>
        virtual internal LoadingADPlayer360Video GetADPlayer360Video()
        {
            return new LoadingADPlayer360Video();
        }

        private void PlayAD()
        {
            // With no ad the next scene still loads. With only the Null player installed,
            // UpdateLoadingStatus activates that scene once loading completes.
            if (targetAD == null)
            {
                ADLogger.Instance.E("[ExpandADSceneController] PlayAD() invalid ad");
                OnAction("Action_LoadNextScene"); // jump to main scene
                return;
            }

            ADType adType = targetAD.GetADType();
            if (adType == ADType.AD_TYPE_VIDEO)
            {
                // For both video types the next scene starts loading before the video is checked,
                // so a missing video still leads into the next scene through UpdateLoadingStatus.
                OnAction("Action_LoadNextScene"); // jump to main scene

                ADVideo adVideo = targetAD.GetVideo();
                if (adVideo == null)
                {
                    ADLogger.Instance.W("[ExpandADSceneController] PlayAD() no ad video?!");
                    return;
                }

                // enable loading comopnents
                foreach (MonoBehaviour component in loadingComponents)
                {
                    component.enabled = true;
                }

                // start playing AD in current scene
                // use LoadADPlayerVideo.PlayAD()
                this.adPlayer = new LoadingADPlayerVideo
                {
                    loadingController = this,
                    listener = this,
                    videoScreenCanvas = this.videoScreenCanvas,
                    gameLoadingCanvas = this.gameLoadingCanvas,
                    videoTexture = this.videoTexture,
                    videoVisionTracking = this.videoVisionTracking
                };
            }
            else if (adType == ADType.AD_TYPE_360VIDEO)
            {
                OnAction("Action_LoadNextScene"); // jump to main scene

                ADVideo adVideo = targetAD.GetVideo();
                if(adVideo == null)
                {
                    ADLogger.Instance.W("[ExpandADSceneController] PlayAD() no ad video?!");
                    return;
                }

                // enable loading comopnents
                foreach (MonoBehaviour component in loadingComponents360)
                {
                    component.enabled = true;
                }

                // start playing AD in current scene
                // use LoadADPlayer360Video.PlayAD()
                LoadingADPlayer360Video adPlayer360Video = GetADPlayer360Video();
                // These fields are filled in before PlayAD runs the player at the end of this
                // method.
                adPlayer360Video.loadingController = this;
                adPlayer360Video.listener = this;
                adPlayer360Video.gameLoadingCanvas = this.gameLoadingCanvas;
                adPlayer360Video.controllerCanvas = this.controllerCanvas;
                adPlayer360Video.thisIsAD = this.thisIsAD;
                adPlayer360Video.baseSceneObject = this.baseSceneObject;
                adPlayer360Video.videoTexture = this.videoTexture360;
                adPlayer360Video.playADDelay = 0f; // play ad video when this.isSceneVisible in Update()
                this.adPlayer = adPlayer360Video;
            }
            else if (adType == ADType.AD_TYPE_3DMODEL)
            {
                // For 3D-model ads, the next scene starts loading here only when the model is
                // missing.
                AD3DModel ad3DModel = targetAD.Get3DModel();
                if (ad3DModel == null)
                {
                    ADLogger.Instance.W("[ExpandADSceneController] PlayAD() no ad 3D model?!");
                    OnAction("Action_LoadNextScene"); // jump to main scene
                    return;
                }

                foreach(MonoBehaviour component in this.loadingComponents3DModel)
                {
                    component.enabled = true;
                }

                // start playing AD in current scene
                // use LoadADPlayer3DModel.PlayAD()
                this.adPlayer = new LoadingADPlayer3DModel
                {
                    loadingController = this,
                    listener = this,
                    videoScreenCanvas = this.videoScreenCanvas,
                    gameLoadingCanvas = this.gameLoadingCanvas,
                    videoTexture = this.videoTexture,
                    videoVisionTracking = this.videoVisionTracking
                };
            }
            else
            {
                ADLogger.Instance.W("[ExpandADSceneController] PlayAD() unknown adType, " + adType);
                OnAction("Action_LoadNextScene"); // jump to main scene
                return;
            }

            // Reached only when one of the branches above created a player.
            adPlayer.PlayAD(targetAD);
        }

        private IEnumerator UpdateLoadingStatus()
        {
            do {
                yield return this.checkInterval;
            } while (!IsLoadingCompleted()); // loading for game data, animation, ad data, etc...

            // When playback has been reported, the player is told that loading is done and every
            // start-game controller is activated, instead of switching scenes here.
            if (this.isADPlaying)
            {
                adPlayer.OnLoadingComplete();

                // send Loading Start Event to GameController
                startGameControllers.ForEach(controller =>
                {
                    controller.SetActive(true);
                });
            }
            else
            {
                ADLogger.Instance.W("[ExpandADSceneController] loading completed, but ad is not playing yet, activate next scene directly");
                ActivateNextScene();
            }
        }
    }
}
