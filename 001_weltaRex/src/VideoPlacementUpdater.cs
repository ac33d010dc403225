/*
 * Drives one video ad placement. On Start it hides both quads, initializes ADController and
 * fetches one video ad, then loads the cover image and preloads the video in parallel coroutines.
 * Once both are ready it shows the cover, fires impression-started and waits for a
 * VisionImpTrackerUpdater to report that the viewer looked long enough. That fires
 * impression-completed and swaps the cover for the playing video. During playback it fires
 * watch-percentage trackers and sets volume from camera distance, and at the end it fires the
 * completed tracker, resets all state and fetches again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace weltaRex
{
    public class VideoPlacementUpdater : OutterADSceneUpdaterBase, IFetchADListener
    {
        /// <summary>
        /// Size of the placement in world units at Scale 1, a 16:9 rectangle. Both vision tracking
        /// and volume multiply it by Scale.
        /// </summary>
        public const float BASIC_WIDTH  = 1.6f;
        public const float BASIC_HEIGHT = 0.9f;

        public float Scale = 1.0f;
        /// <summary>
        /// Handed to the VideoTexture when the video is preloaded.
        /// </summary>
        public ColorSpace ColorSpace = weltaRex.ColorSpace.Linear;
        
        Transform imageTransform;
        Renderer imageRenderer;
        
        Transform videoTransform;
        MeshRenderer videoRenderer;
        VideoVisionTrackingBase videoVisionTracking;

        VisionImpTrackerUpdater visionImpUpdater;

        VideoTexture videoTexture;
        
        Texture2D imageTexture;
        /// <summary>
        /// MonitorADLoaded polls this, so the cover appears only after both the image and the video
        /// are ready.
        /// </summary>
        bool isADLoadOK {
            get { return isImageLoadOK && isVideoPreloadOK; }
        }
        bool isImageLoadOK;
        bool isVideoPreloadOK;

        /// <summary>
        /// -1 means no volume has been sent yet, so the first SetVideoVolume call always reaches
        /// the VideoTexture, even with 0.
        /// </summary>
        int currentVolumePercentage = -1; //range:-1 to 100
        
        /// <summary>
        /// One shared 0.1 s wait object reused by every polling loop.
        /// </summary>
        WaitForSeconds checkInterval = new WaitForSeconds(0.1f);
        
        // ad
        AD targetAD;
        ADVideo targetADVideo;
        ADImage targetADVideoCover;

        /// <summary>
        /// Requires child 0 to be the cover quad with a Renderer, and child 1 the video quad with a
        /// MeshRenderer whose first child carries VideoVisionTrackingBase. The instance registers
        /// in updaters before LoadAD checks the count.
        /// </summary>
        void Start()
        {
            updaters.Add(this);
            
            imageTransform = transform.GetChild(0);
            imageRenderer = imageTransform.GetComponent<Renderer>();
            
            videoTransform = transform.GetChild(1);
            videoRenderer = videoTransform.GetComponent<MeshRenderer>();
            
            Transform videoVisionTrackingTransform = videoTransform.GetChild(0);
            videoVisionTracking = videoVisionTrackingTransform.GetComponent<VideoVisionTrackingBase>();
            
            Hide();

            ADController.Instance.Init(AD_ID.Trim());
            StartCoroutine(LoadAD());
        }
        
        /// <summary>
        /// Forwards every frame to ADController.Update.
        /// </summary>
        void Update()
        {
            ADController.Instance.Update();
        }
        
        /// <summary>
        /// Removing itself lets a later placement pass the one-per-scene check in LoadAD.
        /// </summary>
        void OnDestroy()
        {
            updaters.Remove(this);

            ADController.Instance.Deinit();
        }
        
        /// <summary>
        /// Logs and stops on an error or a missing ad, video or cover. The placement then stays
        /// hidden and nothing is fetched again. Only the ad at index 0 is used, matching the count
        /// of 1 requested in LoadAD.
        /// </summary>
        public void OnFetchCompleted(ADFetcherResponse response)
        {
            if (response.GetError() != ADFetcherErrorType.ADFETCHER_ERROR_TYPE_OK)
            {
                ADLogger.Instance.E("[VideoPlacementUpdater] OnFetchCompleted() error:" + response.GetError());
                return;
            }
            
            AD ad = response.GetAD(0);
            if (ad == null)
            {
                ADLogger.Instance.W("[VideoPlacementUpdater] OnFetchCompleted() no ad?!");
                return;
            }
            
            ADVideo video = ad.GetVideo();
            if (video == null)
            {
                ADLogger.Instance.W("[VideoPlacementUpdater] OnFetchCompleted() no ad video?!");
                return;
            }
            
            ADImage cover = video.GetCover();
            if (cover == null)
            {
                ADLogger.Instance.W("[VideoPlacementUpdater] OnFetchCompleted() no ad video cover?!");
                return;
            }

            targetAD = ad;
            targetADVideo = video;
            targetADVideoCover = cover;

            PlayAD();
        }

        /// <summary>
        /// The first yield lets the Start of every placement in the scene run and register. If two
        /// are active, each sees a count above one and none of them fetches.
        /// </summary>
        IEnumerator LoadAD()
        {
            yield return null;

            if (updaters.Count > 1)
            {
                ADLogger.Instance.W("[VideoPlacementUpdater] only allow one VideoPlacement per scene");
                yield break;
            }

            ADController.Instance.FetchVideo(Position_ID.Trim(), 1, this);
        }
        
        /// <summary>
        /// Runs three coroutines at once. The two loaders set the flags that MonitorADLoaded waits
        /// on.
        /// </summary>
        void PlayAD()
        {
            StartCoroutine(LoadImage(targetADVideoCover.GetURL()));
            StartCoroutine(PreloadVideo());
            StartCoroutine(MonitorADLoaded());
        }
        
        /// <summary>
        /// On success the 1x1 texture is resized by LoadImageIntoTexture to the downloaded image.
        /// On error only a log is written and isImageLoadOK stays false.
        /// </summary>
        IEnumerator LoadImage (string imageURL)
        {
            yield return null;
            
            ADLogger.Instance.I("[VideoPlacementUpdater] LoadImage() " + imageURL);
            using (WWW www = new WWW(imageURL))
            {
                yield return www;
                
                if (string.IsNullOrEmpty(www.error))
                {
                    if (imageTexture == null)
                    {
                        imageTexture = new Texture2D(1, 1);
                    }
                    www.LoadImageIntoTexture(imageTexture);
                    
                    isImageLoadOK = true;
                    
                    ADLogger.Instance.I("[VideoPlacementUpdater] LoadImage() OK");
                }
                else
                {
                    ADLogger.Instance.E("[VideoPlacementUpdater] LoadImage() error: " + www.error);
                }
            }
        }

        /// <summary>
        /// Adds a VideoTexture to this object that draws into the video quad's renderer. The extra
        /// yielded frame lets the new component's Start run before LoadVideo. Readiness is then
        /// polled every 0.1 s.
        /// </summary>
        IEnumerator PreloadVideo ()
        {
            yield return null;
            
            string videoURL = targetADVideo.GetURL();
            ADLogger.Instance.I("[VideoPlacementUpdater] PreloadVideo() " + videoURL);
            
            videoTexture = gameObject.AddComponent<VideoTexture>();
            
            videoTexture.colorSpace = ColorSpace;
            videoTexture.associatedMeshRenders = new MeshRenderer [] { videoRenderer };
            
            yield return null;
            
            videoTexture.LoadVideo(videoURL, false);
            
            while (!videoTexture.IsVideoReady())
            {
                yield return checkInterval;
            }
            
            isVideoPreloadOK = true;
            
            ADLogger.Instance.I("[VideoPlacementUpdater] PreloadVideo() OK");
        }
        
        /// <summary>
        /// The do-while waits at least one interval, even if both loads already finished. The
        /// texture is assigned before the cover quad is shown.
        /// </summary>
        IEnumerator MonitorADLoaded()
        {
            do
            {
                yield return checkInterval;
            } while (!isADLoadOK);
            
            imageRenderer.material.mainTexture = imageTexture;
            
            ShowImage();
            
            // report impression started to ADServer
            targetAD.FireImpressionStartedTracking();
            
            StartCoroutine(MonitorImpression());
        }
        
        /// <summary>
        /// Tracks the scaled placement rectangle within the placement track angle. The angle, ratio and dwell time come
        /// from ADController, with milliseconds converted to seconds (2000 ms becomes 2.0 s). The
        /// OnImpressed handler is attached before Enable, so it cannot miss the event.
        /// </summary>
        IEnumerator MonitorImpression ()
        {
            yield return null;

            float VV_PLACEMENT_WIDTH  = BASIC_WIDTH * Scale;
            float VV_PLACEMENT_HEIGHT = BASIC_HEIGHT * Scale;

            visionImpUpdater = gameObject.AddComponent<VisionImpTrackerUpdater>();
            Vector2 size = new Vector2(VV_PLACEMENT_WIDTH, VV_PLACEMENT_HEIGHT);
            int angle = ADController.Instance.GetPlacementTrackAngle();
            float effectPercentage = ADController.Instance.GetPlacementTrackRatio();
            float effectTime = ADController.Instance.GetPlacementEffectMillisecond() / 1000.0f;
            visionImpUpdater.Setup(this.transform, size, angle, effectPercentage, effectTime);
            visionImpUpdater.OnImpressed += () => {
                ADLogger.Instance.I("[VideoPlacementUpdater] on impressed");
                // report impression completed to ADServer
                targetAD.FireImpressionCompletedTracking();

                PlayVideo();
            };
            visionImpUpdater.Enable();
        }
        
        /// <summary>
        /// Volume is set before Play, so sound starts at the distance-based level rather than the
        /// component's default.
        /// </summary>
        void PlayVideo()
        {
            HideImage();
            
            ShowVideo();
            
            RefreshVideoVolume();
            
            videoTexture.Play();
            
            StartCoroutine(MonitorVideoProgress());
        }
        
        /// <summary>
        /// Reverses PlayVideo's visibility. Reset calls it before the VideoTexture is destroyed.
        /// </summary>
        void PauseVideo()
        {
            ShowImage();
            
            HideVideo();
            
            videoTexture.Pause();
        }
        
        /// <summary>
        /// Waits for real playback before firing video-started and HandleADPlayed. Lengths and
        /// positions from VideoTexture are in milliseconds and are converted to seconds here.
        /// </summary>
        IEnumerator MonitorVideoProgress()
        {
            yield return null;
            
            while (!videoTexture.IsVideoStart())
            {
                yield return checkInterval;
            }
            
            ADLogger.Instance.I("[VideoPlacementUpdater] video started");

            // source: video
            targetAD.FireVideoStartedTracking();
            ADController.Instance.HandleADPlayed(targetAD);

            // float.MinValue makes the first sample, even at 0.0 s, count as progress.
            float previousTime = float.MinValue;
            float currentTime = 0.0f;
            float totalTime = videoTexture.GetVideoLength() / 1000.0f;
            VideoADTracker videoADTracker = targetAD.GetVideoADTracker();
            VideoADPercentageTracker videoADPercentageTracker = null;

            float effectVisionTime = 0.0f;
            int previousEffectivePercentage = 0;
            int newEffectivePercentage = 0;
            int findTrackerBeginIndex = 0;
            int trackerIndex = 0;

            // On each 0.1 s tick, vision tracking is enabled only while playback time has
            // advanced, so a stalled video adds no effective watch time.
            while (!videoTexture.IsVideoEnd())
            {
                currentTime = videoTexture.GetVideoCurrentTime() / 1000.0f;

                // only vision tracking when video is moved
                if (currentTime > previousTime)
                {
                    previousTime = currentTime;
                    
                    videoVisionTracking.EnableVideoVisionTracking(IsVideoVisible());

                    // fire percentage tracking
                    effectVisionTime = videoVisionTracking.GetEffectTotalTime();
                    // Effective percentage is effective vision time over video length, truncated.
                    // For example, 4.5 s seen of a 30 s video gives 15.
                    newEffectivePercentage = (int)((effectVisionTime / totalTime) * 100);
                    if (previousEffectivePercentage != newEffectivePercentage)
                    {
                        previousEffectivePercentage = newEffectivePercentage;
                        // Searches only when the integer percentage changes. The search starts
                        // just after the last fired tracker, whose index comes back through
                        // trackerIndex, so each tracker fires at most once and in order.
                        if (videoADTracker != null && videoADTracker.FindPercentageTracker(newEffectivePercentage, findTrackerBeginIndex, ref trackerIndex, ref videoADPercentageTracker))
                        {
                            findTrackerBeginIndex = trackerIndex + 1;
                            videoADPercentageTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, currentTime.ToString());
                            // Effective time is capped at the playback position, so it never
                            // exceeds the reported watch time.
                            videoADPercentageTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_EFFECTIVE_WATCH_TIME, System.Math.Min(effectVisionTime, currentTime).ToString());
                            targetAD.FireVideoPercentageTracking(trackerIndex);
                        }
                    }
                }
                else
                {
                    videoVisionTracking.EnableVideoVisionTracking(false);
                }
                
                RefreshVideoVolume();
                
                yield return checkInterval;
            }
            // The completed tracker reports the full video length as watch time, with effective
            // time capped by it.
            float totalTimeStoredToCheck = totalTime;
            ADLogger.Instance.I("[VideoPlacementUpdater] finish playing video, video is played for " + totalTimeStoredToCheck + " seconds");
            if (videoADTracker != null)
            {
                ADTracker videoADCompletedTracker = videoADTracker.GetCompletedTracker();
                if (videoADCompletedTracker != null)
                {
                    videoADCompletedTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, totalTimeStoredToCheck.ToString());
                    videoADCompletedTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_EFFECTIVE_WATCH_TIME, System.Math.Min(videoVisionTracking.GetEffectTotalTime(), totalTimeStoredToCheck).ToString());
                    targetAD.FireVideoCompletedTracking();
                }
            }
            // reload ad
            Reset();
        
            // Started after Reset, so Reset's StopAllCoroutines does not cancel it. This begins
            // the fetch for the next ad.
            StartCoroutine(LoadAD());
        }

        /// <summary>
        /// Audible only when the controller enables volume and the viewer's current gaze is valid
        /// for the vision tracker. Otherwise volume is 0. Distance is measured from Camera.main to
        /// this object.
        /// </summary>
        void RefreshVideoVolume()
        {
            if (ADController.Instance.IsVideoVolumeEnabled())
            {
                if (visionImpUpdater.IsCurrentValid)
                {
                    float VV_PLACEMENT_WIDTH  = BASIC_WIDTH * Scale;

                    float distance = (Camera.main.transform.position - transform.position).magnitude;
                    int volumePercentage = GetVolumePercentage(VV_PLACEMENT_WIDTH, distance);
                    SetVideoVolume(volumePercentage);
                }
                else
                {
                    SetVideoVolume(0);
                }
            }
            else
            {
                SetVideoVolume(0);
            }
        }

        void SetVideoVolume(int volumePercentage)
        {
            if (currentVolumePercentage != volumePercentage)
            {
                ADLogger.Instance.D("[VideoPlacementUpdater] SetVideoVolume " + volumePercentage);
                currentVolumePercentage = volumePercentage;
                videoTexture.SetVolume(GetScaledVolumeValue(volumePercentage));
            }
        }

        /// <summary>
        /// Measures distance in placement widths and steps the volume down as squares: 100 within
        /// one width, 81 within two, down to 1 within ten, and 0 beyond. For example, with Scale 1
        /// (width 1.6) at 5 units the ratio is 3.125, giving 49.
        /// </summary>
        int GetVolumePercentage(float width, float distance)
        {
            float percentage = distance / width;
            if (percentage <= 1.0f)
            {
                return 100;
            }
            else if (percentage <= 2.0f)
            {
                return 81;
            }
            else if (percentage <= 3.0f)
            {
                return 64;
            }
            else if (percentage <= 4.0f)
            {
                return 49;
            }
            else if (percentage <= 5.0f)
            {
                return 36;
            }
            else if (percentage <= 6.0f)
            {
                return 25;
            }
            else if (percentage <= 7.0f)
            {
                return 16;
            }
            else if (percentage <= 8.0f)
            {
                return 9;
            }
            else if (percentage <= 9.0f)
            {
                return 4;
            }
            else if (percentage <= 10.0f)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Maps percentage p to 1 - ln(100-p)/ln(100). For example, 81 gives 1 - ln 19/ln 100,
        /// about 0.36, and 99 gives 1. The two guards keep 100 and 0 out of the logarithm.
        /// </summary>
        float GetScaledVolumeValue(int volumePercentage)
        {
            if (volumePercentage >= 100)
            {
                return 1.0f;
            }
            if (volumePercentage <= 0)
            {
                return 0.0f;
            }
            return (float)(1.0 - System.Math.Log((100-volumePercentage))/System.Math.Log(100));
        }

        /// <summary>
        /// PauseVideo runs first because it calls the VideoTexture that is destroyed next. Clearing
        /// the flags, the volume and the ad makes the next cycle start from scratch.
        /// StopAllCoroutines ends any loader or monitor still running.
        /// </summary>
        void Reset()
        {
            PauseVideo();
            
            videoVisionTracking.ResetEffectTotalTime();
            
            if (videoTexture != null)
            {
                Object.Destroy(videoTexture);
                videoTexture = null;
            }

            currentVolumePercentage = -1;

            if (visionImpUpdater != null)
            {
                Object.Destroy(visionImpUpdater);
                visionImpUpdater = null;
            }

            isImageLoadOK = false;
            isVideoPreloadOK = false;

            targetAD = null;
            targetADVideo = null;
            targetADVideoCover = null;
            
            StopAllCoroutines();
        }
        
        void Hide()
        {
            HideImage();
            HideVideo();
        }
        
        void ShowImage()
        {
            imageRenderer.enabled = true;
        }

        void HideImage()
        {
            imageRenderer.enabled = false;
        }
        
        /// <summary>
        /// Video vision tracking is switched on and off together with the renderer. IsVideoVisible
        /// reads that renderer state.
        /// </summary>
        void ShowVideo()
        {
            videoRenderer.enabled = true;
            videoVisionTracking.EnableVideoVisionTracking(true);
        }
        
        void HideVideo()
        {
            videoRenderer.enabled = false;
            videoVisionTracking.EnableVideoVisionTracking(false);
        }
        
        bool IsVideoVisible()
        {
            return videoRenderer.enabled;
        }
        
        /// <summary>
        /// Static and shared by every instance. Start adds to it, OnDestroy removes from it, and
        /// LoadAD refuses to fetch while it holds more than one placement.
        /// </summary>
        private static List<VideoPlacementUpdater> updaters = new List<VideoPlacementUpdater>();
    }
}
