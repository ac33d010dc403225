/*
 * Drives a gaze-controlled ad canvas through a repeating cycle. After ShowAndBegin, it turns to
 * the camera's heading, shows both panels for two seconds, then slides down and fades out. From
 * then on it polls the camera pitch every 0.1 s, fading back in when the viewer looks down long
 * enough and withdrawing again when they look away. Only one monitor coroutine runs at a time, and
 * its handle is kept in monitorCoroutine so HideAndEnd can stop the cycle. The other public
 * methods pass loading, skip and progress updates on to the panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace weltaRex
{
    public class ControllerCanvas : MonoBehaviour
    {
        public ControllerLeftPanel leftPanel;
        public ControllerRightPanel rightPanel;
        public CanvasGroup canvas;

        /// <summary>
        /// Pitch in degrees, where positive values look down, at which the canvas fades in; Start
        /// replaces this default with the configured value.
        /// </summary>
        private float monitorToEnterAngle = 30f;
        /// <summary>
        /// This is smaller than the default enter angle, so once shown the canvas stays while the
        /// gaze drifts slightly back up, which avoids flicker at a single boundary.
        /// </summary>
        private float monitorToWithdrawAngle = 25f;
        private Coroutine monitorCoroutine;
        /// <summary>
        /// Seconds the gaze must stay in, or out of, range before the canvas moves. Checks run
        /// every 0.1 s, so a 1.5 s duration needs about 16 consecutive hits.
        /// </summary>
        private float monitorToEnterDuration;
        private float monitorToWithdrawDuration;

        private void Start()
        {
            this.monitorToEnterAngle = ADController.Instance.GetVideo360ControlAngle();
            // The setting is in milliseconds; for example, 1500 becomes 1.5 s.
            this.monitorToEnterDuration = ADController.Instance.GetVideo360ControlMillisecond() / 1000f;
            // Starts hidden so nothing shows before ShowAndBegin.
            this.Hide();
        }

        public void ShowAndBegin()
        {
            base.StartCoroutine(this.DoInitialShow());
        }

        public void HideAndEnd()
        {
            // Stops whichever phase is running: initial show, withdraw, enter or a monitor loop.
            // The handle is then cleared so it no longer refers to a stopped routine.
            base.StopAllCoroutines();
            this.Hide();
            if (this.monitorCoroutine != null)
            {
                base.StopCoroutine(this.monitorCoroutine);
                this.monitorCoroutine = null;
            }
        }

        public void CompleteLoading()
        {
            this.leftPanel.CompleteLoading();
        }

        public void SetSkipADRemainSecond(int remainSecond)
        {
            this.rightPanel.SetSkipADRemainSecond(remainSecond);
        }

        public void ActivateSkipAD()
        {
            this.rightPanel.ActivateSkipAD();
        }

        public void UpdateVideoProgress(float currentTime, float totalTime)
        {
            this.rightPanel.UpdateVideoProgress(currentTime, totalTime);
        }

        protected virtual void Show()
        {
            this.canvas.alpha = 1f;
            this.leftPanel.Show();
            this.rightPanel.Show();
        }

        protected virtual void Hide()
        {
            this.canvas.alpha = 0f;
            this.leftPanel.Hide();
            this.rightPanel.Hide();
        }

        private void MakeItInFrontOfCamera()
        {
            Vector3 cameraAngles = Camera.main.transform.rotation.eulerAngles;
            // Keeps only the yaw, so the canvas lies along the direction the viewer faces but
            // stays upright whatever the head's pitch or roll.
            this.transform.rotation = Quaternion.Euler(0, cameraAngles.y, 0);
        }

        private IEnumerator DoInitialShow()
        {
            this.MakeItInFrontOfCamera();
            this.Show();

            // The canvas stays fully visible for two seconds before the first withdraw.
            yield return new WaitForSeconds(2);
            
            this.StartCoroutine(this.DoWithdraw());
        }

        private IEnumerator DoWithdraw()
        {
            // Always starts from the origin, whatever the previous position. Ten frames move y
            // from 0 to -5 in steps of 0.5 while alpha drops from 1 by 0.1, so both reach their
            // ends together.
            Vector3 position = Vector3.zero;
            float alpha = 1f;
            while (position.y > -5)
            {
                //update position
                position.y = Mathf.Max(position.y - 0.5f, -5);
                alpha = Mathf.Max(alpha - 0.1f, 0f);
                this.transform.position = position;
                this.canvas.alpha = alpha;
                yield return null;
            }
            // Hide sets alpha to exactly 0 and hides the panels after the stepped fade.
            this.Hide();
            // Stored so HideAndEnd can stop the wait for the gaze.
            this.monitorCoroutine = this.StartCoroutine(this.MonitorToEnter());
        }

        private IEnumerator DoEnter()
        {
            this.MakeItInFrontOfCamera();
            this.Show();

            // Snaps back to the origin in one step; only alpha is animated, from 0 to 1 over ten
            // frames.
            this.transform.position = Vector3.zero;
            float alpha = 0;
            while (alpha < 1f)
            {
                alpha = Mathf.Min(alpha + 0.1f, 1f);
                this.canvas.alpha = alpha;
                yield return null;
            }
            this.monitorCoroutine = this.StartCoroutine(this.MonitorToWithdraw());
        }

        private IEnumerator MonitorToEnter()
        {
            YieldInstruction checkInterval = new WaitForSeconds(0.1f);
            float cameraAngle = 0;
            float inMonitorRangeBeginTime = 0;
            float nowTime = 0;
            while (true)
            {
                //check if gaze in monitor range
                cameraAngle = Camera.main.transform.rotation.eulerAngles.x;
                // eulerAngles.x runs from 0 to 360. Looking down gives 0 to 90 and looking up
                // gives values near 360, so this window accepts only a downward gaze of at least
                // the enter angle.
                if (cameraAngle >= this.monitorToEnterAngle && cameraAngle <= 90f)
                {
                    nowTime = Time.timeSinceLevelLoad;
                    // A value of 0 means "not yet in range". The first hit records the time and
                    // only a later check can end the loop, so at least one 0.1 s interval always
                    // passes.
                    if (inMonitorRangeBeginTime == 0)
                    {
                        inMonitorRangeBeginTime = nowTime;
                    }
                    else if (nowTime - inMonitorRangeBeginTime >= this.monitorToEnterDuration)
                    {
                        break;
                    }
                }
                else
                {
                    // Any check outside the window restarts the timer, so the time in range must
                    // be unbroken.
                    inMonitorRangeBeginTime = 0;
                }
                yield return checkInterval;
            }
            this.StartCoroutine(this.DoEnter());
        }

        private IEnumerator MonitorToWithdraw()
        {
            YieldInstruction checkInterval = new WaitForSeconds(0.1f);
            float cameraAngle = 0;
            float outOfMonitorRangeBeginTime = 0;
            float nowTime = 0;
            while (true)
            {
                //check if gaze out of monitor range
                cameraAngle = Camera.main.transform.rotation.eulerAngles.x;
                if (cameraAngle >= this.monitorToWithdrawAngle && cameraAngle <= 90f)
                {
                    // Inside the window the gaze still counts as on the canvas, so the timer
                    // resets.
                    outOfMonitorRangeBeginTime = 0;
                }
                else
                {
                    nowTime = Time.timeSinceLevelLoad;
                    // With a duration of 0, the first out-of-range check starts the timer and the
                    // next consecutive one withdraws.
                    if (outOfMonitorRangeBeginTime == 0)
                    {
                        outOfMonitorRangeBeginTime = nowTime;
                    }
                    else if (nowTime - outOfMonitorRangeBeginTime >= this.monitorToWithdrawDuration)
                    {
                        break;
                    }
                }
                yield return checkInterval;
            }
            this.StartCoroutine(this.DoWithdraw());
        }
    }
}
