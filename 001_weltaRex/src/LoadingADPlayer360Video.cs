/*
 * Plays a 360 video AD during game loading and reports its progress to AD trackers. PlayAD starts
 * DoPlayAD, which waits out a start delay and loads the video. Once the video starts, DoPlayAD
 * fires the start tracking, fades the video in over the loading canvas and runs the skip countdown
 * and progress loop side by side; when the video ends it fires the completed tracker. OnSkipAD
 * stops the progress loop and fades back to the scene. Every coroutine is started on
 * loadingController, so stopping one must also go through it.
 */
using UnityEngine;
using System.Collections;

namespace weltaRex {

    /// <summary>
    /// Use for playing 360 video ad
    /// </summary>
    class LoadingADPlayer360Video : LoadingADPlayerBase {

        internal GameLoadingCanvas gameLoadingCanvas;
        internal ControllerCanvas controllerCanvas;
        internal CanvasGroup thisIsAD;
        internal GameObject baseSceneObject;

        /// <summary>
        /// Seconds since level load before the video is loaded; DoPlayAD waits only for whatever
        /// part of it has not yet passed.
        /// </summary>
        internal float playADDelay = 2;

        internal VideoTexture360 videoTexture;

        private AD targetAD;
        private ADVideo targetADVideo;
        private bool isADVisible = false;
        /// <summary>
        /// Handle of the running UpdateVideoProgress loop, kept so StopVideoProgress can end it;
        /// null when none runs.
        /// </summary>
        private Coroutine videoProgressCoroutine;

        private WaitForSeconds checkInterval = new WaitForSeconds(0.1f);

        /// <summary>
        /// Per-step alpha for the video during ShowAD: 45 values rising from 0.0222 to 1 in steps
        /// of 1/45, so at one step per 0.0333 s the fade lasts about 1.5 s. ShowAD indexes the
        /// fade-out table with this table's length, so both must keep the same count.
        /// </summary>
        private float[] showADFadeInAlpha = new float[] {
            0.0222f,
            0.0444f, 
            0.0667f, 
            0.0889f, 
            0.1111f, 
            0.1333f, 
            0.1556f, 
            0.1778f, 
            0.2000f, 
            0.2222f, 
            0.2444f, 
            0.2667f, 
            0.2889f, 
            0.3111f, 
            0.3333f, 
            0.3556f, 
            0.3778f, 
            0.4000f, 
            0.4222f, 
            0.4444f, 
            0.4667f, 
            0.4889f, 
            0.5111f, 
            0.5333f, 
            0.5556f, 
            0.5778f, 
            0.6000f, 
            0.6222f, 
            0.6444f, 
            0.6667f, 
            0.6889f, 
            0.7111f, 
            0.7333f, 
            0.7556f, 
            0.7778f, 
            0.8000f, 
            0.8222f, 
            0.8444f, 
            0.8667f, 
            0.8889f, 
            0.9111f, 
            0.9333f, 
            0.9556f, 
            0.9778f, 
            1.0000f
        };

        private float[] showADFadeOutAlpha = new float[] {
            0.9778f, 
            0.9556f, 
            0.9333f, 
            0.9111f, 
            0.8889f, 
            0.8667f, 
            0.8444f, 
            0.8222f, 
            0.8000f, 
            0.7778f, 
            0.7556f, 
            0.7333f, 
            0.7111f, 
            0.6889f, 
            0.6667f, 
            0.6444f, 
            0.6222f, 
            0.6000f, 
            0.5778f, 
            0.5556f, 
            0.5333f, 
            0.5111f, 
            0.4889f, 
            0.4667f, 
            0.4444f, 
            0.4222f, 
            0.4000f, 
            0.3778f, 
            0.3556f, 
            0.3333f, 
            0.3111f, 
            0.2889f, 
            0.2667f, 
            0.2444f, 
            0.2222f, 
            0.2000f, 
            0.1778f, 
            0.1556f, 
            0.1333f, 
            0.1111f, 
            0.0889f, 
            0.0667f, 
            0.0444f, 
            0.0222f,
            0.0000f
        };

        /// <summary>
        /// Loading-canvas alpha for HideAD: 15 values rising to 1 in steps of 1/15, about 0.5 s at
        /// 0.0333 s per step, paired index by index with hideADFadeOutAlpha, which must be just as
        /// long.
        /// </summary>
        private float[] hideADFadeInAlpha = new float[] {
            0.0667f,
            0.1333f, 
            0.2000f, 
            0.2667f, 
            0.3333f, 
            0.4000f, 
            0.4667f, 
            0.5333f, 
            0.6000f, 
            0.6667f, 
            0.7333f, 
            0.8000f, 
            0.8667f, 
            0.9333f, 
            1.0000f
        };

        private float[] hideADFadeOutAlpha = new float[] {
            0.9333f, 
            0.8667f, 
            0.8000f, 
            0.7333f, 
            0.6667f, 
            0.6000f, 
            0.5333f, 
            0.4667f, 
            0.4000f, 
            0.3333f, 
            0.2667f, 
            0.2000f, 
            0.1333f, 
            0.0667f,
            0.0000f
        };

        /// <summary>
        /// Records the AD and its video so the trackers, skip countdown and progress loop started
        /// later can read them.
        /// </summary>
        internal override void PlayAD(AD ad) {
            targetAD = ad;
            targetADVideo = ad.GetVideo();
            loadingController.StartCoroutine(DoPlayAD(targetADVideo.GetURL()));
        }

        internal override void OnAction(string action) {
            ADLogger.Instance.E("[LoadingADPlayer360Video] OnAction(" + action + ") it should not be invoked!");
        }

        /// <summary>
        /// The video texture reports milliseconds, so 12500 becomes 12.5 seconds.
        /// </summary>
        internal override float GetADPlayedTime() {
            return videoTexture.GetVideoCurrentTime()/1000f;
        }

        internal override void OnLoadingComplete()
        {
            controllerCanvas.CompleteLoading();
        }

        internal override void FireSkipTracker(float adPlayedTime)
        {
            if (targetAD != null) {
                // onSkip ad tracker
                int trackerIndex = 0;
                VideoADTracker videoTracker = targetAD.GetVideoADTracker();
                VideoADActionTracker skipTracker = null;
                // FindActionTracker hands back the SKIP tracker and its index through the ref
                // arguments; the watch time in seconds is attached before the tracker at that
                // index is fired.
                if (videoTracker != null && videoTracker.FindActionTracker(VideoADAction.SKIP, ref trackerIndex, ref skipTracker)) {
                    skipTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, adPlayedTime.ToString());
                    targetAD.FireVideoActionTracking(trackerIndex);
                }
            }
        }

        /// <summary>
        /// Stops progress tracking first so no percentage tracker fires during the fade; HideAD
        /// does nothing if ShowAD has not yet marked the AD visible.
        /// </summary>
        internal override void OnSkipAD()
        {
            StopVideoProgress();
            loadingController.StartCoroutine(HideAD());
        }

        private IEnumerator DoPlayAD(string videoURL) {
            
            // Example: with playADDelay 2 and the level loaded 0.5 s ago, it waits 1.5 s; after 2
            // s or more it waits only one frame.
            float currentTime = Time.timeSinceLevelLoad;
            if (currentTime < playADDelay) {
                yield return new WaitForSeconds(playADDelay - currentTime);
            }
            else {
                yield return null;
            }

            ADLogger.Instance.I("[LoadingADPlayer360Video] play video " + videoURL);

            videoTexture.LoadVideo(videoURL, true);

            while (videoTexture.IsVideoStart() == false) {
                yield return checkInterval;
            }

            ADLogger.Instance.I("[LoadingADPlayer360Video] video started");

            /// AD view counter
			targetAD.FireVideoStartedTracking ();
            NotifyPlayingAD();

            loadingController.StartCoroutine(ShowAD());
            loadingController.StartCoroutine(UpdateSkipAD());
            // Ends any earlier progress loop so only one loop updates the canvas and fires
            // percentage trackers.
            StopVideoProgress();
            videoProgressCoroutine = loadingController.StartCoroutine(UpdateVideoProgress());

            while (videoTexture.IsVideoEnd() == false) {
                yield return checkInterval;
            }

            StopVideoProgress();

            // Read before the trackers so the completed tracker receives the position in seconds
            // at which the video ended.
            float adPlayedTime = GetADPlayedTime();

            ADLogger.Instance.I("[LoadingADPlayer360Video] finish playing video, video is played for " + adPlayedTime + " seconds");

            VideoADTracker videoADTracker = targetAD.GetVideoADTracker();
            if (videoADTracker != null) {
                ADTracker videoCompletedTracker = videoADTracker.GetCompletedTracker();
                // Completed tracking fires only when the AD has a video tracker set that includes
                // a completed tracker.
                if (videoCompletedTracker != null) {
                    videoCompletedTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, adPlayedTime.ToString());
                    targetAD.FireVideoCompletedTracking();
                }
            }

            NotifyFinishedPlayingAD();
        }

        private void StopVideoProgress() {
            if (videoProgressCoroutine != null) {
                loadingController.StopCoroutine(videoProgressCoroutine);
                videoProgressCoroutine = null;
            }
        }

        private IEnumerator UpdateSkipAD() {
            // Countdown length in seconds; zero or less falls back to the controller default,
            // given in milliseconds, so 5000 becomes 5.
            float skipADTime = targetADVideo.GetSkip();
            if (skipADTime <= 0) {
                float defaultSkipADTime = ADController.Instance.GetSkipMillisecond()/1000.0f;
                ADLogger.Instance.E("[LoadingADPlayer360Video] invalid skip ad time: " + skipADTime + ", set it to " + defaultSkipADTime + " seconds");
                skipADTime = defaultSkipADTime;
            }

            WaitForSeconds waitASecond = new WaitForSeconds(1);
            // Truncated to whole seconds: 5.7 shows 5, 4, 3, 2, 1 a second apart, and skipping is
            // enabled about 5 s after the start; a value below 1 enables it at once.
            int remainSecond = (int)(skipADTime);
            while (remainSecond > 0) {
                controllerCanvas.SetSkipADRemainSecond(remainSecond);
                --remainSecond;
                yield return waitASecond;
            }

            controllerCanvas.ActivateSkipAD();
            loadingController.skipADControllers.ForEach((ISkipADController controller) => controller.SetActive(true));
        }

        private IEnumerator UpdateVideoProgress() {
            // Starting at float.MinValue makes the first reading count even when it is 0.
            float previousTime = float.MinValue;
            float currentTime = 0;
            float totalTime = videoTexture.GetVideoLength()/1000.0f;

            VideoADTracker videoADTracker = targetAD.GetVideoADTracker();
            int previousPercentage = 0;
            int currentPercentage = 0;
            int findTrackerBeginIndex = 0;
            int trackerIndex = 0;

            while (true) {
                
                currentTime = videoTexture.GetVideoCurrentTime()/1000.0f;

                // Only advancing time updates the canvas, so a paused or stalled video triggers no
                // repeated tracker checks.
                if (currentTime > previousTime) {
                    previousTime = currentTime;

                    controllerCanvas.UpdateVideoProgress(currentTime, totalTime);

                    // Example: 30 s into a 120 s video gives 25.
                    currentPercentage = (int)(currentTime/totalTime * 100);
                    if (previousPercentage != currentPercentage) {
                        previousPercentage = currentPercentage;

                        // percentage ad tracker
                        if (videoADTracker != null) {
                            if (videoADTracker.FindPercentageTracker(currentPercentage, findTrackerBeginIndex, ref trackerIndex)) {
                                // The next search begins after the fired tracker, so each
                                // percentage tracker fires at most once and in order.
                                findTrackerBeginIndex = trackerIndex + 1;
                                targetAD.FireVideoPercentageTracking(trackerIndex);
                            }
                        }
                    }
                }

                // The loop never ends by itself; StopVideoProgress is the only way out.
                yield return checkInterval;
            }
        }

        private IEnumerator ShowAD() {
            // The flag keeps a second call from fading again and tells HideAD there is something
            // to hide.
            if (isADVisible == false) {
                isADVisible = true;

                WaitForSeconds updateInterval = new WaitForSeconds(0.0333f);
                int count = 0;
                while (count < showADFadeInAlpha.Length) {
                    gameLoadingCanvas.SetAlpha(showADFadeOutAlpha[count]);
                    videoTexture.SetAlpha(showADFadeInAlpha[count]);
                    yield return updateInterval;
                    ++count;
                }

                // Scene renderers and pointers are hidden only after the fade, so the scene stays
                // visible beneath the fading video.
                HideSceneObjects();
                loadingController.pointerControllers.ForEach((IPointerController controller) => controller.Hide());
                controllerCanvas.ShowAndBegin();

                loadingController.StartCoroutine(UpdateThisIsAD());
            }
        }

        private IEnumerator HideAD() {
            if (isADVisible == true) {
                isADVisible = false;

                // The video is paused and the controller canvas closed before the reverse fade,
                // which takes 15 steps instead of 45.
                videoTexture.Pause();
                controllerCanvas.HideAndEnd();

                WaitForSeconds updateInterval = new WaitForSeconds(0.0333f);
                int count = 0;
                while (count < hideADFadeInAlpha.Length) {
                    gameLoadingCanvas.SetAlpha(hideADFadeInAlpha[count]);
                    videoTexture.SetAlpha(hideADFadeOutAlpha[count]);
                    yield return updateInterval;
                    ++count;
                }

                // Renderers and pointers come back only once the loading canvas is fully opaque
                // again.
                RestoreSceneObjects();
                loadingController.pointerControllers.ForEach((IPointerController controller) => controller.Show());
            }
        }

        private IEnumerator UpdateThisIsAD() {
            thisIsAD.alpha = 1.0f;
            // Holds full alpha for 4 s, then lowers it by 0.0333 every 0.0333 s; the 31st step
            // would go below 0, so Mathf.Max clamps it to 0 and the loop ends after about 1 s.
            yield return new WaitForSeconds(4.0f);

            WaitForSeconds updateInterval = new WaitForSeconds(0.0333f);
            float alpha = 1.0f;
            while (alpha > 0) {
                alpha -= 0.0333f;
                thisIsAD.alpha = Mathf.Max(alpha, 0);
                yield return updateInterval;
            }
        }

        /// <summary>
        /// Virtual so subclasses can hide more of the scene; ShowAD calls it after the fade-in.
        /// </summary>
        protected virtual void HideSceneObjects() {
            Renderer[] renderers = baseSceneObject.GetComponentsInChildren<Renderer>();
            foreach (var renderer in renderers) {
                renderer.enabled = false;
            }
        }

        /// <summary>
        /// Enables each Renderer found under baseSceneObject again; HideAD calls it after the fade
        /// back.
        /// </summary>
        protected virtual void RestoreSceneObjects() {
            Renderer[] renderers = baseSceneObject.GetComponentsInChildren<Renderer>();
            foreach (var renderer in renderers) {
                renderer.enabled = true;
            }
        }
    }
}
