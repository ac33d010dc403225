/*
 * Watches the Animator on this GameObject. Each time its base layer enters the state named Idle,
 * it tells the scene's AssetBundleActionReporter that the animation is done and stops the attached
 * AudioSource. When the state leaves Idle, it re-arms the report and restarts the audio if it has
 * stopped, so each Idle entry is reported once. Nothing happens if no AssetBundleActionReporter
 * exists when Start runs.
 */
using UnityEngine;

namespace weltaRex
{
    public class AnimStateDetector : MonoBehaviour
    {

        private Animator anim;
        /// <summary>
        /// Set once Idle is reported and cleared when the animator leaves Idle, so the report does
        /// not repeat every frame while Idle lasts.
        /// </summary>
        private bool sent = false;
        private AudioSource audio;
        private AssetBundleActionReporter actionReporter;
        private static string idleStateName = "Idle";

        // Use this for initialization
        void Start()
        {
            actionReporter = FindObjectOfType<AssetBundleActionReporter>();
            anim = transform.GetComponent<Animator>();
            sent = false;
            audio = transform.GetComponent<AudioSource>();
        }

        // Update is called once per frame
        void Update()
        {
            if (actionReporter != null)
            {
                if (!sent)
                {
                    if (anim.GetCurrentAnimatorStateInfo(0).IsName(idleStateName))
                    {
                        sent = true;
                        ADLogger.Instance.I("[AnimStateDetector] Current Animation state of oberserved gameObject :" + idleStateName);
                        this.actionReporter.ReportAnimationDone();
                        audioSwitch(false);
                        return;
                    }
                }

                if (!anim.GetCurrentAnimatorStateInfo(0).IsName(idleStateName))
                {
                    sent = false;
                    if (audio != null && !audio.isPlaying)
                    {
                        audioSwitch(true);
                    }
                }
            }
        }

        private void audioSwitch(bool on){
            if (audio != null)
            {
                if (on)
                {
                    audio.Play();
                }
                else
                {
                    audio.Stop();
                }
            }
        }
    }
}
