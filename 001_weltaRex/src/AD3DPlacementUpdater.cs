/*
 * Fetches one 3D placement ad for the AD_ID and Position_ID pair, downloads its image onto this
 * object's material, and reports two impressions: a started one once the texture is applied, and a
 * completed one after the view has stayed valid long enough. Start sizes the request from the
 * object's scale and calls ADController. OnFetchCompleted keeps the first AD, starts
 * LoadAdvertisement and copies the angle, ratio and duration settings into the VisionImpTracker.
 * After a successful load, FixedUpdate steps the tracker, and OnVisionValid times each unbroken
 * valid view until the completed impression fires.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using weltaRex;

/// <summary>
/// Retrieves a 3D placement ad from the ad server and shows it on this object's renderer.
/// Impressions are reported when the ad is loaded and once it has been viewed long enough.
/// </summary>
public class AD3DPlacementUpdater : MonoBehaviour, IFetchADListener, IVisionImpTrackerUpdate
{
    /// <summary>
    /// Created in Start. It stays null if creation fails, and every use checks for that.
    /// </summary>
    VisionImpTracker myVITracker;

    public string AD_ID;
    public string Position_ID;
    /// <summary>
    /// The first AD of the last successful fetch, used for both impression reports.
    /// </summary>
    AD targetAD;

    /// <summary>
    /// Set once the completed impression has fired; after that, OnVisionValid ignores every report.
    /// </summary>
    bool Impressed;

    string imgURL;

    float validVisionImpCriterion;// in Seconds
    /// <summary>
    /// The Time.realtimeSinceStartup value when the current unbroken valid view began; 0 means no
    /// view is being timed.
    /// </summary>
    float validVisionImpTime;// in Seconds

    /// <summary>
    /// Gates FixedUpdate. It is true only between a successful image load and the completed
    /// impression.
    /// </summary>
    bool bVisionImpTrackerEnabled;

    [SerializeField]
    Camera MainCamera;
    
	void Start ()
    {
        myVITracker = VisionImpTracker.CreateInstance<VisionImpTracker>();
        if(myVITracker == null)
        {
            ADLogger.Instance.W("AD 3DPlacement Vision Imp Tracker is not existing");
        }
        else
        {
            // Hands this component to the tracker as its IVisionImpTrackerUpdate receiver.
            myVITracker.setVITrackerUpdater(this);

            Renderer r = this.gameObject.GetComponent<Renderer>();
            // Renderer bounds are a world-space box, so the tracker gets the object's width and
            // height after scaling.
            Vector2 rSize = new Vector2(r.bounds.size.x, r.bounds.size.y);
            myVITracker.transformChanged(this.transform, rSize);
            myVITracker.setMainCamera(MainCamera);
        }        
        // Both IDs are required; without them nothing is fetched, and OnDestroy skips Deinit for
        // the same reason.
        if (!string.IsNullOrEmpty(AD_ID) && !string.IsNullOrEmpty(Position_ID))
        {
            
            string adID = AD_ID.Trim();
            string posID = Position_ID.Trim();

            // Calc image presenting resolution by the given quad's scale.
            float divisor = transform.lossyScale.x + transform.lossyScale.y;
            // Splits 1000 pixels between width and height in proportion to the scale, and Lerp
            // clamps t to 0..1. Example: a scale of 2 x 1 gives a divisor of 3, a width of 666.7
            // and a height of 333.3, which are sent as 666 and 333 after the int casts.
            float visualWidth = Mathf.Lerp(0F, 1000F, transform.lossyScale.x / divisor);
            float visualHeight = Mathf.Lerp(0F, 1000F, transform.lossyScale.y / divisor);

            ADLogger.Instance.I("resolution = " + visualWidth + ", " + visualHeight);

            // Step 1: Init ADController
            ADController.Instance.Init(adID);

            // Step 2: Fetch a 3D placement of given resolution from AdPlacement Server
            ADController.Instance.Fetch3DPlacement(posID, (int)visualWidth, (int)visualHeight, 1, this);
        }
    }

    private void setVisibility(bool bVisibility)
    {
        GetComponent<MeshRenderer>().enabled = bVisibility;
    }

    private bool getVisibility()
    {
        return GetComponent<MeshRenderer>().enabled;
    }
    void OnDestroy ()
    {
        if (!string.IsNullOrEmpty(AD_ID) && !string.IsNullOrEmpty(Position_ID))
            ADController.Instance.Deinit();
    }
    void Update ()
    {
        ADController.Instance.Update();
	}

    void FixedUpdate()
    {
        if(myVITracker != null && bVisionImpTrackerEnabled)
        {
            myVITracker.FixedUpdate();
        }
    }

    /// <summary>
    /// Reuses the normal load path, so a new image also fires the started impression again and
    /// re-enables tracking.
    /// </summary>
    void HitToChangeURL(string URL)
    {
        imgURL = URL;
        StartCoroutine(LoadAdvertisement());
    }

    void HitToChangAsset(string URL)
    {
        
        // Loads a texture by Resources path instead of from the web; no impression is reported for
        // it.
        this.GetComponent<Renderer>().material.mainTexture = (Texture2D)Resources.Load(URL);
    }

    IEnumerator LoadAdvertisement()
    {
        ADLogger.Instance.I("Load " + imgURL);

        // The using block disposes the request when the coroutine ends.
        using (WWW www = new WWW(imgURL))
        {
            yield return www;
            // Copy from WWW to Texture(OK!)
            if (string.IsNullOrEmpty(www.error))
            {
                // The 1x1 texture is only a placeholder; LoadImageIntoTexture resizes it to the
                // downloaded image.
                Texture2D img = new Texture2D(1, 1);
                www.LoadImageIntoTexture(img);
                this.GetComponent<Renderer>().material.mainTexture = img;
                // Also set as the emission map, so the ad is lit by the material's emission.
                this.GetComponent<Renderer>().material.SetTexture("_EmissionMap", img);

                targetAD.FireImpressionStartedTracking();
                ADController.Instance.HandleADPlayed(targetAD);
                // Vision tracking starts only now, so view time never counts before the image is
                // on screen.
                bVisionImpTrackerEnabled = true;
            }
            // Runs whether or not the download succeeded, so the object is shown either way.
            setVisibility(true);
        }
    }

    public void OnFetchCompleted(ADFetcherResponse response)
    {
        System.Text.StringBuilder msg = new System.Text.StringBuilder();
        msg.AppendLine("OnFetchCompleted()");
        msg.AppendLine("Error:" + response.GetError());
        if (response.GetError() == ADFetcherErrorType.ADFETCHER_ERROR_TYPE_OK)
        {
            int adCount = response.GetADCount();
            msg.AppendLine("AD count:" + response.GetADCount());
            if (adCount > 0)
            {
                // Only the first AD is used, even when the server returns more.
                targetAD = response.GetAD(0);

                ADImage img = targetAD.GetImage();

                if (img != null)
                {
                    msg.AppendLine("AD:Image:Width:" + img.GetWidth());
                    msg.AppendLine("AD:Image:Height:" + img.GetHeight());
                    msg.AppendLine("AD:Image:URL:" + img.GetURL());

                    imgURL = img.GetURL();
                    // The coroutine runs only up to its first yield in this frame, so the tracker
                    // settings below are in place before the image arrives.
                    StartCoroutine(LoadAdvertisement());


                    if(myVITracker != null)
                    {
                        myVITracker.setValidDegree(ADController.Instance.GetPlacementTrackAngle());
                        myVITracker.setValidRatio(ADController.Instance.GetPlacementTrackRatio());
                        // The server gives milliseconds; for example, 2000 becomes a 2.0 second
                        // requirement. If the tracker is null, this value stays 0.
                        validVisionImpCriterion = ADController.Instance.GetPlacementEffectMillisecond() /1000.0f;
                        ADLogger.Instance.I("Valid Creiterion = " + validVisionImpCriterion);
                    }
                }
            }
        }

        ADLogger.Instance.I(msg.ToString());
    }

    public void OnVisionValid(bool bValid)
    {
        ADLogger.Instance.I("AD 3DPlacement OnValid = " + bValid.ToString());
        if (Impressed == false)
        {
            // While the renderer is hidden, reports neither start nor reset the timer.
            if(getVisibility())
            {
                if (bValid)
                {
                    // The first valid report only records the start time. Completion needs a later
                    // report more than validVisionImpCriterion seconds after it. Example: with a
                    // criterion of 2 and a start at 10.0, a report at 12.5 gives 2.5 > 2 and
                    // fires.
                    if (validVisionImpTime == 0.0f)
                    {
                        validVisionImpTime = Time.realtimeSinceStartup;
                        ADLogger.Instance.I("First Time = " + validVisionImpTime);
                    }
                    else
                    {
                        ADLogger.Instance.I("Current Time = " + Time.realtimeSinceStartup);
                        if ((Time.realtimeSinceStartup - validVisionImpTime) > validVisionImpCriterion)
                        {
                            ADLogger.Instance.I("Fire Imp Complete");
                            Impressed = true;
                            // Stops FixedUpdate from stepping the tracker, so no further reports
                            // arrive.
                            bVisionImpTrackerEnabled = false;
                            targetAD.FireImpressionCompletedTracking();
                        }
                    }
                }
                else
                {
                    // Any invalid report restarts the count, so the view time must be continuous.
                    validVisionImpTime = 0.0f;
                }
            }
        }

    }
}
