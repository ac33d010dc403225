using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace weltaRex
{
    /// <summary>
    /// This class define the Canvas for showing SKIP button
    /// and detection the gaze when CameraRay hit the Canvas
    /// </summary>
	public class ControllerCanvasSkip : MonoBehaviour 
    {
        /// <summary>
        /// To change the gameobject Alpha 
        /// </summary>
        private CanvasGroup       canvasGroup;
        /// <summary>
        /// Animation controller interface.
        /// </summary>
        private Animator          animator = null;
        /// <summary>
        /// If the animation is running.
        /// </summary>
        private bool              bAnimationRunning = false;
        /// <summary>
        /// Initial skip button Alpha
        /// </summary>
        private const float       initAlpha = 0f;
        /// <summary>
        /// Preset alpha.
        /// </summary>
        private const float       defaultAlpha = 0.1f;
        /// <summary>
        /// Change the Alpha value
        /// </summary>
        private const float       defaultAlphaGap = 0.45f;
        /// <summary>
        /// The monitor to enter angle.
        /// Sets the monitor to enter angle to 40f degree.
        /// </summary>
        private float             monitorToEnterAngle = 40f;
        /// <summary>
        /// The skip button below portion.
        /// default 3
        /// </summary>
        private float             SkipBtnBelowPortion = 3f;
        /// <summary>
        /// Check if is monitoring SkipButton.
        /// </summary>
        private bool              isMonitoring = false;
        /// <summary>
        /// Loading controller to check if AD is loaded.
        /// </summary>
		private LoadingControllerBase LoadingController;

        void Start()
        {
            LoadingController = GameObject.FindObjectOfType<LoadingControllerBase>();
            this.canvasGroup     = this.transform.Find("Canvas").GetComponent<CanvasGroup>();
            this.canvasGroup.alpha = initAlpha;
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
            this.isMonitoring = false;
            this.animator = this.gameObject.GetComponent<Animator>();
        }

        void Update()
        {
            //Get Controller Plugin
            if(LoadingController != null)
            {
                this.transform.LookAt(Camera.main.transform);
                if(!isMonitoring)
                {
                    ADLogger.Instance.I("[ControllerCanvasSkip] AD Loaded!");
                    isMonitoring = true;
                    StartCoroutine(MonitorToEnter());
                }
            }
        }
        /// <summary>
        /// Adjust the SKIP Btn Position to make the SKIP in screen.
        /// </summary>
        private void adjustSkipBtnPosition()
        {
            this.transform.position = Camera.main.transform.position + Camera.main.transform.forward;
            this.transform.position = new Vector3(this.transform.position.x, Camera.main.transform.position.y/SkipBtnBelowPortion, transform.position.z);
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - defaultAlpha, this.transform.position.z);
        }
        /// <summary>
        /// Show this instance.
        /// </summary>
        private IEnumerator Show()
        {
            this.bAnimationRunning = true;
            var alpha = defaultAlpha;
            this.gameObject.GetComponent<BoxCollider>().enabled = true;
            while(alpha < 1f)
            {
                alpha = Mathf.Min(alpha + defaultAlphaGap, 1f);
                this.canvasGroup.alpha = alpha;
                yield return null;
            }
            if(animator != null)
            {
                int animShow = Animator.StringToHash("animShow");
                animator.SetTrigger(animShow);
            }
            this.bAnimationRunning = false;
        }
        /// <summary>
        /// Hide this instance.
        /// </summary>
        private IEnumerator Hide()
        {
            this.bAnimationRunning = true;
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
            if(animator != null)
            {
                int animHide = Animator.StringToHash("animHide");
                animator.SetTrigger(animHide);
            }
            var alpha = 1f;
            while(alpha > defaultAlpha)
            {
                alpha = Mathf.Max(alpha - defaultAlphaGap, defaultAlpha);
                this.canvasGroup.alpha = alpha;
                yield return null;
            }
            this.bAnimationRunning = false;
        }

        /// <summary>
        /// Monitors to enter.
        /// </summary>
        private IEnumerator MonitorToEnter()
        {
            ADLogger.Instance.I("[ControllerCanvasSkip] Start Monitoring");
            YieldInstruction checkInterval = new WaitForSeconds(defaultAlpha);

            float cameraAngle = 0f;
            float inMonitorRangeBeginTime = 0f;
            float nowTime = 0f;

            while(true)
            {
                //check if the animation is running
                if(bAnimationRunning == true)
                {
                    yield return checkInterval;
                    continue;
                }
                
                //check if gaze in monitor range
                cameraAngle = Camera.main.transform.rotation.eulerAngles.x;
                if(cameraAngle >= monitorToEnterAngle && cameraAngle <= 90f)
                {
                    nowTime = Time.timeSinceLevelLoad;
                    if(inMonitorRangeBeginTime == 0f)
                    {
                        adjustSkipBtnPosition();
                        inMonitorRangeBeginTime = nowTime;
                        StartCoroutine(Show());
                    }
                }
                else
                {
                    if(inMonitorRangeBeginTime != 0f)
                    {
                        inMonitorRangeBeginTime = 0f;
                        StartCoroutine(Hide());
                    }
                }

                yield return checkInterval;
            }


        }
	}
}
