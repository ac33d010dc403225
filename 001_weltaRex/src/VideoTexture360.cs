/*
 * Plays a video on the inside of the given meshes, as for a 360 view, through a media player
 * controller from MediaPlayerCtrlFactory. Setup builds the controller once; Start and the Unity
 * update, destroy and pause callbacks are forwarded to it, and its ready, start, end and error
 * callbacks set flags that callers poll. Compared with VideoTexture, it draws only on mesh
 * renderers, lets the inspector choose transparency, names its play method Resume and adds
 * SetAlpha.
 */
using System;
using UnityEngine;

namespace weltaRex
{
    public class VideoTexture360 : MonoBehaviour
    {
        public string videoURL = String.Empty;
        public bool isTransparent = false;
        public ColorSpace colorSpace = ColorSpace.Gamma;
        public MeshRenderer[] associatedMeshRenders;

        private MediaPlayerCtrlBase mediaPlayerCtrl;
        private bool isVideoReady = false;
        private bool isVideoStart = false;
        private bool isVideoEnd = false;
        private bool isVideoError = false;
        private bool alreadySetup = false;

        /// <summary>
        /// Internal and guarded by alreadySetup, so other code may run it before Start, and Start's
        /// own call then returns without building a second controller.
        /// </summary>
        internal void Setup()
        {
            if (alreadySetup)
            {
                return;
            }

            mediaPlayerCtrl = MediaPlayerCtrlFactory.CreateMediaPlayer();
            mediaPlayerCtrl.host = this;
            mediaPlayerCtrl.targetMediaPath = videoURL;
            mediaPlayerCtrl.isTransparent = isTransparent;
            // Marks the meshes as viewed from inside, which VideoTexture sets to false.
            mediaPlayerCtrl.isInsideGeometry = true;
            mediaPlayerCtrl.colorSpace = colorSpace;
            mediaPlayerCtrl.associatedMeshRenders = associatedMeshRenders;
            mediaPlayerCtrl.OnReady = () => { isVideoReady = true; };
            mediaPlayerCtrl.OnStart = () => { isVideoStart = true; };
            mediaPlayerCtrl.OnEnd = () => { isVideoEnd = true; };
            mediaPlayerCtrl.OnError = () => { isVideoError = true; };
            mediaPlayerCtrl.Setup();

            alreadySetup = true;
        }

        void Start()
        {
            Setup();
            mediaPlayerCtrl.Start();
        }

        void Update()
        {
            mediaPlayerCtrl.Update();
        }

        void OnDestroy()
        {
            mediaPlayerCtrl.OnDestroy();
        }

        void OnApplicationPause(bool bPause)
        {
            mediaPlayerCtrl.OnApplicationPause(bPause);
        }

        public void LoadVideo(string pathName, bool autoPlay = true)
        {
            // Cleared before loading so the Is methods describe the new video only.
            isVideoReady = false;
            isVideoStart = false;
            isVideoEnd = false;
            isVideoError = false;
            mediaPlayerCtrl.Load(pathName, autoPlay);
        }

        public long GetVideoLength()
        {
            return mediaPlayerCtrl.GetDuration();
        }

        public long GetVideoCurrentTime()
        {
            return mediaPlayerCtrl.GetCurrentPosition();
        }

        public int GetVideoWidth()
        {
            return mediaPlayerCtrl.GetVideoWidth();
        }

        public int GetVideoHeight()
        {
            return mediaPlayerCtrl.GetVideoHeight();
        }

        public bool IsVideoReady()
        {
            return isVideoReady;
        }

        public bool IsVideoStart()
        {
            return isVideoStart;
        }

        public bool IsVideoEnd()
        {
            return isVideoEnd;
        }

        public bool IsVideoError()
        {
            return isVideoError;
        }

        public void Pause()
        {
            mediaPlayerCtrl.Pause();
        }

        public void Resume()
        {
            // Resume maps to the controller's Play, the same call VideoTexture exposes as Play.
            mediaPlayerCtrl.Play();
        }

        public void Stop()
        {
            mediaPlayerCtrl.Stop();
        }

        public void SetVolume(float volume)
        {
            mediaPlayerCtrl.SetVolume(volume);
        }

        public void SetAlpha(float alpha)
        {
            // Forwarded as given; this class does not clamp the value.
            mediaPlayerCtrl.SetAlpha(alpha);
        }
    }
}
