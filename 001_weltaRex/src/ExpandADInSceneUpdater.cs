/*
 * Shows one fetched image ad on this object's first child and, when clicked, opens a
 * platform-specific expansion scene for it. Start hides the image, initialises ADController with
 * AD_ID, and DoStart requests an ad one frame later. OnFetchCompleted checks the response and
 * starts two coroutines: LoadImage downloads the texture, and MonitorADLoaded polls isImageLoadOK
 * every 0.1 s. Once the image is loaded, the monitor shows it, fires impression tracking and
 * raises ADLoaded. Each failed check raises ADLoadedFail instead. Update and OnDestroy pass the
 * object's lifetime on to ADController.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace weltaRex
{
	public class ExpandADInSceneUpdater : ExpandADUpdaterBase, IFetchADListener
	{
        public event System.Action ADLoaded;

        public event System.Action ADLoadedFail;

        public string NextSceneName = "";

        /// <summary>
        /// A single instance is cached and reused for every poll in MonitorADLoaded.
        /// </summary>
        WaitForSeconds checkInterval = new WaitForSeconds(0.1f);

        Transform imageTransform;
        Renderer imageRenderer;
        Texture2D imageTexture;

        bool isClicked = false;
        bool isImageLoadOK = false;

        AD targetAD;
        ADImage targetADImage;

        /// <summary>
        /// Readiness depends only on the image download, so Click and the monitor both wait on the
        /// texture.
        /// </summary>
        bool isADLoadOK
        {
            get { return isImageLoadOK; }
        }

        // Use this for initialization
        void Start()
        {
            // Needs a first child with a Renderer, because Transform.GetChild(0) throws when there
            // are no children.
            imageTransform = transform.GetChild(0);
            imageRenderer = imageTransform.GetComponent<Renderer>();
            Hide();

            ADController.Instance.Init(AD_ID.Trim());
            StartCoroutine(DoStart());
        }

        // Update is called once per frame
        void Update()
        {
            ADController.Instance.Update();
        }

        void OnDestroy()
        {
            ADController.Instance.Deinit();
        }

        public void Click()
        {
            ADLogger.Instance.I("[ExpandADInSceneUpdater] Click()");

            // isClicked is set even when GoToExpandADScene returns early, so only the first
            // accepted click has any effect.
            if (isClicked)
            {
                ADLogger.Instance.W("[ExpandADInSceneUpdater] Click() already clicked");
                return;
            }
           
            if (!isADLoadOK)
            {
                ADLogger.Instance.W("[ExpandADInSceneUpdater] Click() ad is not load ok");
                return;
            }

            GoToExpandADScene();
            isClicked = true;
        }

        public void OnFetchCompleted(ADFetcherResponse response)
        {
            if (response.GetError() != ADFetcherErrorType.ADFETCHER_ERROR_TYPE_OK)
            {
                ADLogger.Instance.E("[ExpandADInSceneUpdater] OnFetchCompleted() error:" + response.GetError());
                NotifyADLoadedFail();
                return;
            }

            // Only the first ad in the response is used.
            var ad = response.GetAD(0);
            if (ad == null)
            {
                ADLogger.Instance.W("[ExpandADInSceneUpdater] OnFetchCompleted() no ad?!");
                NotifyADLoadedFail();
                return;
            }

            var adImage = ad.GetImage();
            if (adImage == null)
            {
                ADLogger.Instance.W("[ExpandADInSceneUpdater] OnFetchCompleted() no ad image?!");
                NotifyADLoadedFail();
                return;
            }

            // These are stored for later: Click uses them to find the child ad, and impression
            // tracking fires events on targetAD.
            targetAD = ad;
            targetADImage = adImage;

            // The two coroutines run side by side and are linked only through isImageLoadOK.
            StartCoroutine(LoadImage(adImage.GetURL()));
            StartCoroutine(MonitorADLoaded());
        }

        System.Collections.IEnumerator DoStart()
        {
            // Waits one frame after Init before fetching.
            yield return null;

            // Splits 1000 units in proportion to the aspect. Width 4 and Height 3 give sum 7, w =
            // 571.43 and h = 428.57, which are sent as 571 and 428.
            float sum = Width + Height;
            float w = Mathf.Lerp(0.0f, 1000.0f, Width / sum);
            float h = Mathf.Lerp(0.0f, 1000.0f, Height / sum);
            ADLogger.Instance.I("[ExpandADInSceneUpdater] resolution = " + w + ", " + h);

            ADController.Instance.FetchExpandADInScene(Position_ID.Trim(), (int)w, (int)h, 1, this);
        }

        System.Collections.IEnumerator LoadImage(string imageURL)
        {
            yield return null;

            ADLogger.Instance.I("[ExpandADInSceneUpdater] LoadImage() " + imageURL);
            using (WWW www = new WWW(imageURL))
            {
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    imageTexture = new Texture2D(1, 1);
                    www.LoadImageIntoTexture(imageTexture);
                    isImageLoadOK = true;
                }
                else
                {
                    ADLogger.Instance.E("[ExpandADInSceneUpdater] LoadImage() error: " + www.error);
                    NotifyADLoadedFail();
                }
            }
        }

        System.Collections.IEnumerator MonitorADLoaded()
        {
            while (true)
            {
                yield return checkInterval;

                if (isADLoadOK)
                {
                    break;
                }
            }

            // The texture is assigned only after the load flag is set, so the renderer stays
            // hidden until a real image exists.
            imageRenderer.material.mainTexture = imageTexture;
            Show();
            targetAD.FireImpressionStartedTracking();
            StartCoroutine(SetupImpressionTracking());

            NotifyADLoaded();
        }

        System.Collections.IEnumerator SetupImpressionTracking()
        {
            yield return null;

            // Adds the tracker one frame after the image is shown. The placement settings come
            // from ADController; a value of 2000 ms becomes a validTime of 2.0 s.
            VisionImpTrackerUpdater updater = this.gameObject.AddComponent<VisionImpTrackerUpdater>();

            Vector2 trackingSize = new Vector2(Width, Height);
            int validDegree = ADController.Instance.GetPlacementTrackAngle();
            float validRatio = ADController.Instance.GetPlacementTrackRatio();
            float validTime = ADController.Instance.GetPlacementEffectMillisecond() / 1000.0f;

            updater.Setup(this.transform, trackingSize, validDegree, validRatio, validTime);
            // The updater is disabled before the completed impression is fired.
            updater.OnImpressed += () =>
            {
                updater.Disable();
                targetAD.FireImpressionCompletedTracking();
            };
            updater.Enable();
		}

        string GetExpandADSceneName()
        {
            // Platforms not listed here fall back to the Cardboard scene name.
            switch (Utils.GetVRPlatform())   
            {
                case VRPlatform.CardBoard: return "ExpandADScene";
                case VRPlatform.GearVR   : return "ExpandADScene_gearvr";
                case VRPlatform.DayDream  : return "ExpandADScene_daydream";
                case VRPlatform.WaveVR    : return "ExpandADScene_wavevr";
                default: return "ExpandADScene";
            }
        }

        void GoToExpandADScene()
        {
            // Takes the first extra event named "click". Its action is the key used to look up the
            // child ad to expand.
            ADExtraEvent click = null;
            int cnt = targetADImage.GetExtraEventCount();
            for (int i = 0; i < cnt; ++i)
            {
                var e = targetADImage.GetExtraEvent(i);
                if (e.GetName() == "click")
                {
                    click = e;
                    break;
                }
            }

            if (click == null)
            {
                ADLogger.Instance.W("[ExpandADInSceneUpdater] GoToExpandADScene() no click extra event");
                return;
            }

            var childAD = targetAD.GetChildAD(click.GetAction());
            if (childAD == null)
            {
                ADLogger.Instance.W("[ExpandADInSceneUpdater] GoToExpandADScene() no target child ad");
                return;
            }

            // The child ad and the scene to return to are handed over before the scene load
            // starts.
            ExpandADSceneController.Setup(childAD, NextSceneName);
            SceneManager.LoadSceneAsync(GetExpandADSceneName()).allowSceneActivation = true;
        }

        void Hide()
        {
            imageRenderer.enabled = false;
        }

        void Show()
        {
            imageRenderer.enabled = true;
        }

        void NotifyADLoaded()
        {
            // Copies the event into a local so the null check and the call see the same delegate.
            var handler = ADLoaded;
            if (handler != null)
            {
                handler();
            }
        }

        void NotifyADLoadedFail()
        {
            var handler = ADLoadedFail;
            if (handler != null)
            {
                handler();
            }
        }
	}
}
