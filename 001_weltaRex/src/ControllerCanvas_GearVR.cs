/*
 * Adds a collider to the canvas show and hide steps, so gaze rays can hit the canvas only while it
 * is shown.
 */
using UnityEngine;

namespace weltaRex
{
    public class ControllerCanvas_GearVR : ControllerCanvas
    {
        public Collider canvasCollider;
        protected override void Show()
        {
            base.Show();
            this.canvasCollider.enabled = true;
        }
        protected override void Hide()
        {
            base.Hide();
            this.canvasCollider.enabled = false;
        }
    }
}
