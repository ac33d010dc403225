/*
 * Plays a video ad through videoTexture on the video screen canvas and fires the video trackers as
 * it plays. PlayAD starts DoPlayAD on the loading controller. DoPlayAD loads the video and polls
 * every 0.1 s until it starts, then shows the canvas, starts the skip and "this is AD" timers, and
 * follows progress until the video ends. Percentage trackers fire as whole percentages are
 * reached, the completed tracker fires at the end, and the listener is told when playing starts
 * and when it finishes. OnSkipAD sets isADSkipped, which stops the progress loop.
 */
using System.Collections;
using UnityEngine;

namespace weltaRex
{
    /// <summary>
    /// Use for playing video ad on the video screen canvas
    /// </summary>
    class LoadingADPlayerVideo : LoadingADPlayerBase
    {
        internal VideoScreenCanvas videoScreenCanvas;
        internal GameLoadingCanvas gameLoadingCanvas;
        internal VideoTexture videoTexture;
        internal VideoVisionTrackingBase videoVisionTracking;

        private AD targetAD;
        private ADVideo targetADVideo;
        /// <summary>
        /// Set by OnSkipAD; DoPlayAD then stops at its next check, without firing completion or
        /// telling the listener it finished.
        /// </summary>
        private bool isADSkipped = false;

        private WaitForSeconds checkInterval = new WaitForSeconds(0.1f);

        internal override void PlayAD(AD ad)
        {
            targetAD = ad;
            targetADVideo = ad.GetVideo();
            // This class is not a MonoBehaviour, so its coroutines run on the loading controller.
            loadingController.StartCoroutine(DoPlayAD(targetADVideo.GetURL()));
        }

        internal override void OnAction(string action)
        {
            // Video ads take no actions; each one is only logged.
            ADLogger.Instance.W("[LoadingADPlayerVideo] OnAction(" + action + ") ignored");
        }

        internal override float GetADPlayedTime()
        {
            // The video time is in milliseconds, so 12500 gives 12.5 s; before PlayAD the result
            // is 0.
            return targetAD == null ? 0f : videoTexture.GetVideoCurrentTime() / 1000f;
        }

        internal override void OnLoadingComplete()
        {
            // the start button shows on the game loading canvas, the video goes on
        }

        internal override void FireSkipTracker(float adPlayedTime)
        {
            if (targetAD != null)
            {
                int trackerIndex = 0;
                VideoADTracker videoTracker = targetAD.GetVideoADTracker();
                VideoADActionTracker skipTracker = null;
                // The skip tracker is fired by the index FindActionTracker returns; if there is no
                // skip tracker, nothing fires.
                if (videoTracker != null && videoTracker.FindActionTracker(VideoADAction.SKIP, ref trackerIndex, ref skipTracker))
                {
                    skipTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, adPlayedTime.ToString());
                    targetAD.FireVideoActionTracking(trackerIndex);
                }
            }
        }

        internal override void OnSkipAD()
        {
            isADSkipped = true;
            videoTexture.Pause();
            EnableVisionTracking(false);
            videoScreenCanvas.Hide();
        }

        private IEnumerator DoPlayAD(string videoURL)
        {
            // Loading starts one frame after PlayAD returns.
            yield return null;

            ADLogger.Instance.I("[LoadingADPlayerVideo] play video " + videoURL);
            videoTexture.LoadVideo(videoURL, true);

            while (!videoTexture.IsVideoStart())
            {
                // On an error before the video starts, the coroutine ends: no started tracker
                // fires, the listener is not called, and the canvas is never shown.
                if (videoTexture.IsVideoError())
                {
                    ADLogger.Instance.E("[LoadingADPlayerVideo] failed to play video " + videoURL);
                    yield break;
                }
                yield return checkInterval;
            }

            ADLogger.Instance.I("[LoadingADPlayerVideo] video started");
            targetAD.FireVideoStartedTracking();
            NotifyPlayingAD();

            videoScreenCanvas.Show();
            loadingController.StartCoroutine(UpdateSkipAD());
            loadingController.StartCoroutine(UpdateThisIsAD());

            // float.MinValue makes the first reading count as forward movement, even at 0.
            float previousTime = float.MinValue;
            float currentTime = 0;
            float totalTime = videoTexture.GetVideoLength() / 1000.0f;
            VideoADTracker videoADTracker = targetAD.GetVideoADTracker();
            VideoADPercentageTracker percentageTracker = null;
            int previousPercentage = 0;
            int currentPercentage = 0;
            int findTrackerBeginIndex = 0;
            int trackerIndex = 0;

            while (!videoTexture.IsVideoEnd())
            {
                if (isADSkipped)
                {
                    yield break;
                }

                currentTime = videoTexture.GetVideoCurrentTime() / 1000.0f;
                // vision tracking counts only while the video moves
                EnableVisionTracking(currentTime > previousTime);
                if (currentTime > previousTime)
                {
                    previousTime = currentTime;
                    videoScreenCanvas.UpdateVideoProgress(currentTime, totalTime);

                    // Truncated to a whole percent: 7.5 s of 30 s gives 25. With zero length it
                    // stays 0.
                    currentPercentage = totalTime > 0 ? (int)(currentTime / totalTime * 100) : 0;
                    if (previousPercentage != currentPercentage)
                    {
                        previousPercentage = currentPercentage;
                        // The search starts after the last fired tracker, so each percentage
                        // tracker fires at most once and in order.
                        if (videoADTracker != null && videoADTracker.FindPercentageTracker(currentPercentage, findTrackerBeginIndex, ref trackerIndex, ref percentageTracker))
                        {
                            findTrackerBeginIndex = trackerIndex + 1;
                            SetWatchTime(percentageTracker, currentTime);
                            targetAD.FireVideoPercentageTracking(trackerIndex);
                        }
                    }
                }

                yield return checkInterval;
            }

            EnableVisionTracking(false);
            // The played time is read once the video has ended, from the video's current time.
            float adPlayedTime = GetADPlayedTime();
            ADLogger.Instance.I("[LoadingADPlayerVideo] finish playing video, video is played for " + adPlayedTime + " seconds");

            // Completion fires only when a completed tracker exists; the listener is told in
            // either case.
            if (videoADTracker != null && videoADTracker.GetCompletedTracker() != null)
            {
                SetWatchTime(videoADTracker.GetCompletedTracker(), adPlayedTime);
                targetAD.FireVideoCompletedTracking();
            }

            NotifyFinishedPlayingAD();
        }

        private IEnumerator UpdateSkipAD()
        {
            // GetSkip is used directly as seconds. A value of zero or less falls back to the
            // controller's default, which is given in milliseconds; for example, 5000 gives 5 s.
            float skipADTime = targetADVideo.GetSkip();
            if (skipADTime <= 0)
            {
                float defaultSkipADTime = ADController.Instance.GetSkipMillisecond() / 1000.0f;
                ADLogger.Instance.E("[LoadingADPlayerVideo] invalid skip ad time: " + skipADTime + ", set it to " + defaultSkipADTime + " seconds");
                skipADTime = defaultSkipADTime;
            }

            // WaitForSeconds counts scaled time.
            yield return new WaitForSeconds(skipADTime);

            videoScreenCanvas.ShowSkipADButton();
            loadingController.skipADControllers.ForEach((ISkipADController controller) => controller.SetActive(true));
        }

        private IEnumerator UpdateThisIsAD()
        {
            // The "this is AD" label hides after 4 s of scaled time, whether or not the ad is
            // skipped.
            yield return new WaitForSeconds(4.0f);
            videoScreenCanvas.HideThisIsAD();
        }

        private void SetWatchTime(ADTracker tracker, float watchTime)
        {
            tracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, watchTime.ToString());
            if (videoVisionTracking != null)
            {
                // The effective watch time is the vision tracker's effect total, capped at the
                // watch time: an 8 s effect with 6 s watched records 6.
                tracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_EFFECTIVE_WATCH_TIME, Mathf.Min(videoVisionTracking.GetEffectTotalTime(), watchTime).ToString());
            }
        }

        private void EnableVisionTracking(bool isEnabled)
        {
            // Without a vision tracker, enabling and disabling do nothing.
            if (videoVisionTracking != null)
            {
                videoVisionTracking.EnableVideoVisionTracking(isEnabled);
            }
        }
    }
}
