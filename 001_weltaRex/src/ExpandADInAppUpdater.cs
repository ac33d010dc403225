/*
 * Shows an expandable in-app ad on this object: a still image that, once the object is focused,
 * animates open and plays a linked video. Impression, click and video-progress tracking are sent
 * through the AD objects. Start wires up the image child, the video child and the vision tracker,
 * initialises ADController and requests an ad. OnFetchCompleted then runs image loading and video
 * preloading side by side while MonitorADLoaded waits for both. Focus and Unfocus act only once
 * both loads succeed, and a static list of live instances lets Focus unfocus the others. Results
 * reach callers through the ADLoaded, ADLoadedFail and VideoEnded events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// implementation of expand AD in app for normal image ad and video ad. no 360 video ad yet

// 20170601, foundation step 1

namespace weltaRex
{
    // each ex_ad_in_app_background_component has this component
    public class ExpandADInAppUpdater : ExpandADUpdaterBase, IFetchADListener
    {
        /// <summary>
        /// Copied to the VideoTexture in Start, so changes made after Start have no effect.
        /// </summary>
        public ColorSpace ColorSpace = ColorSpace.Linear;

        /// <summary>
        /// Holds every instance between its Start and its OnDestroy. It is shared so that Focus can
        /// unfocus any other focused instance.
        /// </summary>
        private static List<ExpandADInAppUpdater> updaters = new List<ExpandADInAppUpdater>();

        private Animator animator = null;

        private Transform imageTransform = null;
        private Renderer imageRenderer = null;

        private Transform videoTransform = null;
        private MeshRenderer videoRenderer = null;
        private VideoTexture videoTexture = null;

        private Texture2D imageTexture = null;
        private Material imageMaterial = null;

        private VideoVisionTrackingBase videoVisionTracking = null;

        /// <summary>
        /// A single 0.1 s wait reused by every polling loop in this class.
        /// </summary>
        private WaitForSeconds checkInterval = new WaitForSeconds(0.1f); //0.1 sec

        private bool isFocused = false;

        /// <summary>
        /// Never cleared once set; it guards the one-time click tracking in Focus.
        /// </summary>
        private bool isFocusInvoked = false;

        private bool isImageLoadOK = false;
        private bool isVideoPreloadOK = false;

        /// <summary>
        /// Set when PlayVideo first starts playback. PauseVideo does nothing until then.
        /// </summary>
        private bool isVideoPlayed = false;

        private AD targetAD = null;
        private ADImage targetADImage = null;

        private AD targetVideoAD = null;

        /// <summary>
        /// Handle of the running PlayVideo coroutine, kept so Unfocus can stop it.
        /// </summary>
        private Coroutine playVideoCoroutine = null;

        public event System.Action ADLoaded;
        public event System.Action ADLoadedFail;
        public event System.Action VideoEnded;

        /// <summary>
        /// True only when both the image download and the video preload have succeeded. Neither
        /// flag is ever reset, so it stays true afterwards.
        /// </summary>
        private bool isADLoadOK
        {
            get
            {
                return this.isImageLoadOK && this.isVideoPreloadOK;
            }
        }

        void Start()
        {
            updaters.Add(this);

            this.animator = GetComponent<Animator>();

            // hard coded
            this.imageTransform = transform.GetChild(0);
            this.imageRenderer = this.imageTransform.GetComponent<Renderer>();

            // Child order is fixed: child 0 holds the image renderer, child 1 holds the video
            // renderer and the VideoTexture, and the video's first child holds the vision tracker.
            this.videoTransform = transform.GetChild(1);
            this.videoRenderer = this.videoTransform.GetComponent<MeshRenderer>();
            this.videoTexture = this.videoTransform.GetComponent<VideoTexture>();
            this.videoTexture.colorSpace = this.ColorSpace;

            Transform quadTransform = videoTransform.GetChild(0);
            this.videoVisionTracking = quadTransform.GetComponent<VideoVisionTrackingBase>();

            // Both renderers start hidden. The image is shown only after MonitorADLoaded sees that
            // both loads succeeded.
            Hide();

            // Each instance initialises the shared ADController with its trimmed AD_ID and
            // deinitialises it in OnDestroy.
            ADController.Instance.Init(AD_ID.Trim());
            StartCoroutine(DoStart());
        }

        private void Update()
        {
            // Pumps the shared controller every frame while this component is active.
            ADController.Instance.Update();
        }

        private void OnDestroy()
        {
            updaters.Remove(this);

            // This component created both the material copy and the texture, so it destroys both
            // here.
            if (this.imageMaterial != null)
            {
                Destroy(this.imageMaterial);
            }
            if (this.imageTexture != null)
            {
                Destroy(this.imageTexture);
            }

            ADController.Instance.Deinit();
        }

        public void Focus()
        {
            ADLogger.Instance.I("[ExpandADInAppUpdater] Focus()");

            if (this.isFocused)
            {
                ADLogger.Instance.W("[ExpandADInAppUpdater] Focus() already focused");
                return;
            }

            // Focus is blocked until both loads finish, which also means targetAD is set by the
            // time click tracking fires below.
            if (!isADLoadOK)
            {
                ADLogger.Instance.W("[ExpandADInAppUpdater] Focus() ad is not load ok");
                return;
            }

            // unfocus others
            foreach (ExpandADInAppUpdater updater in updaters)
            {
                // Unfocusing every other focused instance keeps at most one instance focused at a
                // time.
                if (updater != this && updater.isFocused)
                {
                    updater.Unfocus();
                }
            }

            // to prevent user focus -> unfocus -> focus again, all events will be sent multiple times
            if (!this.isFocusInvoked)
            {
                this.isFocusInvoked = true;
                this.targetAD.FireClickTracking();
            }

            // The animator's isFocused bool drives the transition into the Focused state that
            // PlayVideo waits for.
            this.animator.SetBool("isFocused", true); // move me
            this.playVideoCoroutine = StartCoroutine(PlayVideo()); // play video

            this.isFocused = true;
        }

        public void Unfocus()
        {
            ADLogger.Instance.I("[ExpandADInAppUpdater] Unfocus()");

            if (!this.isFocused)
            {
                ADLogger.Instance.W("[ExpandADInAppUpdater] Unfocus() already unfocused");
                return;
            }

            if (!isADLoadOK)
            {
                ADLogger.Instance.W("[ExpandADInAppUpdater] Unfocus() ad is not load ok");
                return;
            }

            this.animator.SetBool("isFocused", false); // move me
            // Because the coroutine is stopped here, VideoEnded is raised only if the video
            // reaches its end while still focused.
            if (this.playVideoCoroutine != null)
            {
                StopCoroutine(this.playVideoCoroutine);
                this.playVideoCoroutine = null;
            }
            PauseVideo(); // pause video

            this.isFocused = false;
        }

        public void OnFetchCompleted(ADFetcherResponse response)
        {
            // A fetch error, a missing ad or a missing image each raises ADLoadedFail and starts
            // no loading.
            if(response.GetError() != ADFetcherErrorType.ADFETCHER_ERROR_TYPE_OK)
            {
                ADLogger.Instance.E("[ExpandADInAppUpdater] OnFetchCompleted() error:" + response.GetError());
                NotifyADLoadedFail();
                return;
            }

            // Only the first ad of the response is used. It must have an image, whose extra events
            // lead to the video in PreloadVideo.
            AD ad = response.GetAD(0);

            if(ad == null)
            {
                ADLogger.Instance.W("[ExpandADInAppUpdater] OnFetchCompleted() no ad?!");
                NotifyADLoadedFail();
                return;
            }

            ADImage adImage = ad.GetImage();

            if(adImage == null)
            {
                ADLogger.Instance.W("[ExpandADInAppUpdater] OnFetchCompleted() no ad image?!");
                NotifyADLoadedFail();
                return;
            }

            this.targetAD = ad;
            this.targetADImage = adImage;

            // The image load and the video preload run side by side, and each sets its own flag.
            // MonitorADLoaded proceeds only after both flags are set.
            StartCoroutine(LoadImage(adImage.GetURL()));

            StartCoroutine(PreloadVideo());

            StartCoroutine(MonitorADLoaded());
        }

        private IEnumerator DoStart()
        {
            yield return null;
            // Width and Height are scaled so they sum to 1000, then truncated. For 4 by 3, 4/7 of
            // 1000 is 571.43 and 3/7 is 428.57, so 571 and 428 are sent.
            float sum = Width + Height;
            float r1000_w = Mathf.Lerp(0, 1000, Width / sum);
            float r1000_h = Mathf.Lerp(0, 1000, Height / sum);

            ADLogger.Instance.I("[ExpandADInAppUpdater] resolution = " + r1000_w + ", " + r1000_h);
            // Passes this object as the fetch listener, so the result arrives in OnFetchCompleted.
            ADController.Instance.FetchExpandADInApp(Position_ID.Trim(), (int)r1000_w, (int)r1000_h, 1, this);
        }

        private IEnumerator LoadImage(string imageURL)
        {
            yield return null;
            ADLogger.Instance.I("[ExpandADInAppUpdater] LoadImage() " + imageURL);
            using (WWW www = new WWW(imageURL))
            {
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    // The 1x1 texture is a placeholder that LoadImageIntoTexture resizes to the
                    // downloaded image.
                    this.imageTexture = new Texture2D(1, 1);
                    www.LoadImageIntoTexture(this.imageTexture);

                    this.isImageLoadOK = true;
                }
                else
                {
                    ADLogger.Instance.E("[ExpandADInAppUpdater] LoadImage() error: " + www.error);

                    NotifyADLoadedFail();
                }
            }
        }

        // currently, we don't support 360video, pure 3dmodel
        private IEnumerator PreloadVideo()
        {
            yield return null;
            // Searches the image's extra events for the first one named click. Its action is the
            // key passed to GetChildAD to get the video ad.
            int count = this.targetADImage.GetExtraEventCount();
            ADExtraEvent clickEvent = null;
            for (int i = 0; i < count; i++)
            {
                ADExtraEvent extraEvent = this.targetADImage.GetExtraEvent(i);
                if(extraEvent.GetName() == "click")
                {
                    clickEvent = extraEvent;
                    break;
                }
            }

            if (clickEvent == null)
            {
                ADLogger.Instance.W("[ExpandADInAppUpdater] PreloadVideo() no click extra event");
                NotifyADLoadedFail();
                yield break;
            }

            // A null child AD ends the preload with ADLoadedFail.
            targetVideoAD = targetAD.GetChildAD(clickEvent.GetAction());
            if (targetVideoAD == null)
            {
                ADLogger.Instance.W("[ExpandADInAppUpdater] PreloadVideo() no video ad");
                NotifyADLoadedFail();
                yield break;
            }

            ADVideo adVideo = targetVideoAD.GetVideo();

            if (adVideo == null)
            {
                ADLogger.Instance.W("[ExpandADInAppUpdater] PreloadVideo() no video ad's ad video");

                NotifyADLoadedFail();
                yield break;
            }

            string videoURL = adVideo.GetURL();
            ADLogger.Instance.I("[ExpandADInAppUpdater] PreloadVideo() " + videoURL);
            this.videoTexture.LoadVideo(videoURL, false); // for 360, use scene object, so no looping

            // Polls every 0.1 s, with no timeout, until the VideoTexture reports ready.
            // isVideoPreloadOK is set only after that.
            while (!this.videoTexture.IsVideoReady())
            {
                yield return this.checkInterval; // wait for preloaded
            }

            this.isVideoPreloadOK = true;
        }

        private IEnumerator MonitorADLoaded()
        {
            do
            {
                yield return checkInterval;

            } while (!isADLoadOK);

            // Reading imageRenderer.material creates a per-renderer copy. The copy is kept so
            // OnDestroy can destroy it.
            this.imageMaterial = this.imageRenderer.material;
            this.imageMaterial.mainTexture = this.imageTexture;
            ShowImage();

            // Impression start fires as the image becomes visible. Impression completion waits for
            // the vision tracker set up in SetupImpressionTracking.
            this.targetAD.FireImpressionStartedTracking();

            StartCoroutine(SetupImpressionTracking());

            StartCoroutine(MonitorVideoProgress());

            NotifyADLoaded();
        }

        private IEnumerator SetupImpressionTracking()
        {
            yield return null;
            VisionImpTrackerUpdater updater = gameObject.AddComponent<VisionImpTrackerUpdater>();
            Vector2 gameObjectRect = new Vector2(Width, Height);
            int angle = ADController.Instance.GetPlacementTrackAngle();
            float ratio = ADController.Instance.GetPlacementTrackRatio();
            // The placement effect time arrives in milliseconds and is converted to seconds; for
            // example, 1500 becomes 1.5.
            float effectTime = ADController.Instance.GetPlacementEffectMillisecond() / 1000f;
            updater.Setup(this.transform, gameObjectRect, angle, ratio, effectTime);
            // Disabling the updater stops further FixedUpdate ticks to the tracker once the
            // impression has been counted.
            updater.OnImpressed += () => {
                updater.Disable();
                this.targetAD.FireImpressionCompletedTracking();
            };
            updater.Enable();
        }

        private IEnumerator MonitorVideoProgress()
        {
            yield return null;

            // wait for started
            while (!this.videoTexture.IsVideoStart())
            {
                yield return checkInterval;
            }

            ADLogger.Instance.I("[ExpandADInAppUpdater] video started");

            // Reached only after a Focus has started playback in PlayVideo. Video-start tracking
            // and HandleADPlayed then fire once for this component.
            this.targetVideoAD.FireVideoStartedTracking();
            ADController.Instance.HandleADPlayed(this.targetAD);

            // monitor
            float previousTime = float.MinValue;
            float currentTime = 0;
            // VideoTexture times are in milliseconds and are converted to seconds. previousTime
            // starts at float.MinValue, so the first sample always counts as progress.
            float totalTime = this.videoTexture.GetVideoLength() / 1000f;

            VideoADTracker videoADTracker = this.targetVideoAD.GetVideoADTracker();
            VideoADPercentageTracker videoADPercentageTracker = null;

            float effectTotalTime = 0f;
            int previousEffectivePercentage = 0;
            int effectivePercentage = 0;

            // The next index to search from, so each search starts after the last tracker that
            // fired.
            int findTrackerBeginIndex = 0;
            int trackerIndex = 0;
            while (!videoTexture.IsVideoEnd())
            {
                currentTime = this.videoTexture.GetVideoCurrentTime() / 1000f;
                // If time has not advanced since the last check, playback is paused or stalled,
                // and the else branch stops the vision timer.
                if (currentTime > previousTime) // check progress
                {
                    previousTime = currentTime;

                    // Vision tracking counts effective time only while the video renderer is
                    // enabled.
                    videoVisionTracking.EnableVideoVisionTracking(IsVideoVisible());

                    effectTotalTime = videoVisionTracking.GetEffectTotalTime();
                    // The effective percentage is visible watch time over video length, truncated.
                    // For example, 7.5 s effective of a 30 s video gives 25.
                    effectivePercentage = (int)((effectTotalTime / totalTime) * 100);

                    // new percentage was reached
                    if(previousEffectivePercentage != effectivePercentage)
                    {
                        previousEffectivePercentage = effectivePercentage;
                        if (videoADTracker != null)
                        {
                            if (videoADTracker.FindPercentageTracker(effectivePercentage, findTrackerBeginIndex, ref trackerIndex, ref videoADPercentageTracker))
                            {
                                // After a tracker fires, the next search starts one past its
                                // index.
                                findTrackerBeginIndex = trackerIndex + 1;

                                videoADPercentageTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, currentTime.ToString());
                                // Effective watch time is reported as no more than the current
                                // playback position.
                                videoADPercentageTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_EFFECTIVE_WATCH_TIME, System.Math.Min(effectTotalTime, currentTime).ToString());

                                this.targetVideoAD.FireVideoPercentageTracking(trackerIndex);
                            }
                        }
                    }
                }
                else
                {
                    videoVisionTracking.EnableVideoVisionTracking(false); // pause timer
                }

                yield return this.checkInterval; // to limit update fps to match display fps, reduce fire percentage tracking multiple times
            }

            // Completion reports the full video length as the watch time, not the wall-clock time
            // spent watching.
            float playedDurationSec = totalTime;

            ADLogger.Instance.I("[ExpandADInAppUpdater] finish playing video, video is played for " + playedDurationSec + " seconds");

            // extra
            if (videoADTracker != null)
            {
                // Completion tracking fires only when the video AD has both a tracker set and a
                // completed tracker.
                ADTracker completedTracker = videoADTracker.GetCompletedTracker();
                if (completedTracker != null)
                {
                    completedTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, playedDurationSec.ToString());
                    completedTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_EFFECTIVE_WATCH_TIME, System.Math.Min(this.videoVisionTracking.GetEffectTotalTime(), playedDurationSec).ToString());
                    this.targetVideoAD.FireVideoCompletedTracking();
                }
            }
        }

        private IEnumerator PlayVideo() // call when focused
        {
            // wait until ad image ready, can play ad-video
            // wait until animation goto "Focused" state, can play ad-video
            while (!this.isVideoPreloadOK || !animator.GetCurrentAnimatorStateInfo(0).IsName("Focused"))
            {
                yield return checkInterval;
            }

            // Swapping the renderers also makes IsVideoVisible true, which lets
            // MonitorVideoProgress count effective time.
            HideImage();
            ShowVideo();

            this.videoTexture.Play();

            this.isVideoPlayed = true;

            while (!this.videoTexture.IsVideoEnd())
            {
                yield return checkInterval;
            }

            NotifyVideoEnded();
        }

        private void PauseVideo() // call when unfocused
        {
            // Before the first playback the image is already showing, so there is nothing to
            // pause.
            if (this.isVideoPlayed)
            {
                ShowImage();
                HideVideo();

                this.videoTexture.Pause();
            }
            else
            {
                ADLogger.Instance.W("[ExpandADInAppUpdater] PauseVideo() video is not played");
            }
        }

        private void Hide()
        {
            HideImage();
            HideVideo();
        }

        private void ShowImage()
        {
            this.imageRenderer.enabled = true;
        }

        private void HideImage()
        {
            this.imageRenderer.enabled = false;
        }

        private void ShowVideo()
        {
            this.videoRenderer.enabled = true;
        }

        private void HideVideo()
        {
            this.videoRenderer.enabled = false;
            // Hiding the video also stops effective-time counting, so hidden playback is never
            // credited.
            this.videoVisionTracking.EnableVideoVisionTracking(false);
        }

        private bool IsVideoVisible()
        {
            return this.videoRenderer.enabled;
        }

        private void NotifyADLoaded()
        {
            if(ADLoaded != null)
            {
                ADLoaded();
            }
        }

        private void NotifyADLoadedFail()
        {
            if (ADLoadedFail != null)
            {
                ADLoadedFail();
            }
        }

        private void NotifyVideoEnded()
        {
            if (VideoEnded != null)
            {
                VideoEnded();
            }
        }
    }
}
