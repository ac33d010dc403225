/*
 * Extends the 360 video player so sceneObjectColliders are disabled along with the scene renderers
 * when the AD fades in and enabled again afterwards; the base renderer step runs first.
 */
using UnityEngine;

namespace weltaRex {
    /// <summary>
    /// Use for playing 360 video ad
    /// </summary>
    class LoadingADPlayer360Video_GearVR : LoadingADPlayer360Video {

        internal Collider[] sceneObjectColliders;

        protected override void HideSceneObjects() {
            base.HideSceneObjects();

            foreach (var collider in sceneObjectColliders) {
                collider.enabled = false;
            }
        }

        protected override void RestoreSceneObjects() {
            base.RestoreSceneObjects();

            foreach (var collider in sceneObjectColliders) {
                collider.enabled = true;
            }
        }
    }
}
