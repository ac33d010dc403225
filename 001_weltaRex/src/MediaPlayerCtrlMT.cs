using System;
using System.Runtime.InteropServices;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace weltaRex
{
    internal class MediaPlayerCtrlMT : MediaPlayerCtrlBase
    {
        private Material[]              originalMaterials;
        private Color[]                 originalMaterialColors;
        private Material                videoMaterial;
        private Color                   videoMaterialColor;

        private MEDIAPLAYER_STATE       currentMediaPlayerState = MEDIAPLAYER_STATE.NOT_READY;

        private int                     currentPosition;
        
        // if isStopped == true, the seek time when doing Play() must set to 0, otherwise it will pick the previous time to seek
        private bool                    isStopped;
        
        private bool                    isFirst                 = true;
        private bool                    autoPlay                = true;

        private bool                    isVideoMaterialCreated;
        private bool                    isVideoMaterialSet;
        private bool                    resumeOnUnpause;
        
        [DllImport("weltaRexN")]
        private static extern IntPtr GetRenderEventFunc();

        private AndroidJavaObject javaObject;

        private bool                    toSetupEndOfFrameCoroutine  = true;
        private IntPtr                  pVideoTextureRenderEventFunc= IntPtr.Zero;
        private Int32                   javaObjectInstanceID        = -1;

        public override void Setup()
        {
            KeepOriginalMaterial();

            pVideoTextureRenderEventFunc    = GetRenderEventFunc();
        }

        public override void Start()
        {
            Call_SetUnityActivity();
        }

        public override void Update()
        {
            if (string.IsNullOrEmpty(targetMediaPath))
            {
                return;
            }

            if (isFirst)
            {
                Call_Load(targetMediaPath, 0);
                Call_SetLooping(false);
                isFirst = false;
            }

            if (currentMediaPlayerState == MEDIAPLAYER_STATE.PLAYING)
            {
                currentPosition         = Call_GetCurrentPosition();
            }

            MEDIAPLAYER_STATE newState  = Call_GetStatus();
            if (currentMediaPlayerState != newState)
            {
                currentMediaPlayerState = newState;

                if (currentMediaPlayerState == MEDIAPLAYER_STATE.READY)
                {
                    if (OnReady != null) { OnReady(); } 
                    if (autoPlay)
                    {
                        ADLogger.Instance.I("auto play video");
                        Call_Play(0);
                        return;
                    }
                }
                else if (currentMediaPlayerState == MEDIAPLAYER_STATE.END)
                {
                    if (OnEnd != null) { OnEnd(); } 
                    return;
                }
                else if (currentMediaPlayerState == MEDIAPLAYER_STATE.ERROR)
                {
#if (UNITY_EDITOR)
                    // do nothing
#else

                    MEDIAPLAYER_ERROR error      = (MEDIAPLAYER_ERROR)Call_GetError();
                    MEDIAPLAYER_ERROR errorExtra = (MEDIAPLAYER_ERROR)Call_GetErrorExtra();

                    LogError(error, errorExtra);

#endif

                    if (OnError != null) { OnError(); }
                }
            }
        }

        public override void OnDestroy()
        {
            RestoreOriginalMaterial();

            DestroyVideoMaterial();


            Call_UnLoad();

            Call_Destroy();
            javaObject.Dispose();
            javaObject = null;
        }

        public override void OnApplicationPause(bool bPause)
        {
            ADLogger.Instance.I("ApplicationPause : " + bPause);

            if (bPause)
            {
                resumeOnUnpause = !isStopped && currentMediaPlayerState == MEDIAPLAYER_STATE.PLAYING;
                Call_Pause();
            }
            else if (resumeOnUnpause)
            {
                resumeOnUnpause = false;
                Call_RePlay();
            }
        }

        public override MEDIAPLAYER_STATE GetCurrentState()
        {
            return currentMediaPlayerState;
        }

        public override void Play()
        {
            if (isStopped)
            {
                Call_Play(0);
                isStopped = false;
                return;
            }
            
            if (currentMediaPlayerState == MEDIAPLAYER_STATE.PAUSED)
            {
                Call_RePlay();
            }
            else if (currentMediaPlayerState == MEDIAPLAYER_STATE.READY
                || currentMediaPlayerState == MEDIAPLAYER_STATE.STOPPED
                || currentMediaPlayerState == MEDIAPLAYER_STATE.END)
            {
                Call_Play(0);
            }
        }

        public override void Stop()
        {
            if (currentMediaPlayerState == MEDIAPLAYER_STATE.PLAYING)
            {
                Call_Pause();
            }

            isStopped               = true;
            currentMediaPlayerState = MEDIAPLAYER_STATE.STOPPED;
            currentPosition         = 0;
        }

        public override void Pause()
        {
            if (currentMediaPlayerState == MEDIAPLAYER_STATE.PLAYING)
            {
                Call_Pause();
                
                currentMediaPlayerState = MEDIAPLAYER_STATE.PAUSED;
            }
        }

        public override void Load(string mediaPath, bool autoPlay)
        {
            targetMediaPath                         = mediaPath != null ? mediaPath.Trim() : null;
            this.autoPlay                           = autoPlay;
            isFirst                                 = false;

            isVideoMaterialCreated                  = false;
            isVideoMaterialSet                      = false;
            
            Call_Load(targetMediaPath, 0);

            currentMediaPlayerState                 = MEDIAPLAYER_STATE.NOT_READY;
        }

        public override void SetVolume(float fVolume)
        {
            Call_SetVolume(fVolume);
        }

        public override int GetCurrentPosition()
        {
            return currentPosition;
        }

        public override void SeekTo(int iSeek)
        {
            Call_SeekTo(iSeek);
        }

        public override int GetDuration()
        {
            return Call_GetDuration();
        }

        // Returns the percentage (from 0 to 100) by which the current video has been buffered. 
        public override int GetBufferedPercentage()
        {
            return Call_GetBufferedPercentage();
        }

        public override int GetVideoWidth()
        {
            return Call_GetVideoWidth();
        }

        public override int GetVideoHeight()
        {
            return Call_GetVideoHeight();
        }

        public override void UnLoad()
        {
            isVideoMaterialCreated          = false;
            isVideoMaterialSet              = false;

            Call_UnLoad();

            currentMediaPlayerState         = MEDIAPLAYER_STATE.NOT_READY;
        }

        public override void SetAlpha(float alpha)
        {
            if (videoMaterial != null)
            {
                videoMaterialColor.a        = alpha;

                videoMaterial.color         = videoMaterialColor;
            }
        }

        private AndroidJavaObject GetJavaObject()
        {
            if (javaObject == null)
            {
                javaObject                  = new AndroidJavaObject("com.braribex.ad.video.VideoTextureMT");

                javaObjectInstanceID        = javaObject.Call<int>("GetInstanceID");
            }

            return javaObject;
        }

        // ---------------

        private void Call_Destroy()
        {
            GetJavaObject().Call("Destroy");
        }

        private void Call_UnLoad()
        {
            GetJavaObject().Call("UnLoad");
        }

        private bool Call_Load(string strFileName, Int32 iSeek)
        {
            if (toSetupEndOfFrameCoroutine)
            {
                toSetupEndOfFrameCoroutine              = false;

                host.StartCoroutine(CallPluginAtEndOfFrames());
            }

            return GetJavaObject().Call<bool>("Load", strFileName, iSeek);
        }

        private void Call_UpdateVideoTexture()
        {
            if (!Call_IsFrameAvailable())
            {
                return;
            }
            
            SetVideoMaterial();

            GetJavaObject().Call("UpdateVideoTexture");
        }

        private void Call_MarkVideoTextureUpdate()
        {
            GetJavaObject().Call("MarkVideoTextureUpdate");
        }

        private void Call_SetVolume(float fVolume)
        {
            GetJavaObject().Call("SetVolume", fVolume);
        }

        private void Call_SeekTo(Int32 iSeek)
        {
            GetJavaObject().Call("SeekTo", iSeek);
        }

        private Int32 Call_GetCurrentPosition()
        {
            return GetJavaObject().Call<Int32>("GetCurrentPosition");
        }

        private void Call_Play(Int32 iSeek)
        {
            GetJavaObject().Call("Play", iSeek);
        }

        private void Call_Reset()
        {
            GetJavaObject().Call("Reset");
        }

        private void Call_Stop()
        {
            GetJavaObject().Call("Stop");
        }
        
        private void Call_RePlay()
        {
            GetJavaObject().Call("RePlay");
        }

        private void Call_Pause()
        {
            GetJavaObject().Call("Pause");
        }

        private Int32 Call_GetVideoWidth()
        {
            return GetJavaObject().Call<Int32>("GetVideoWidth");
        }

        private Int32 Call_GetVideoHeight()
        {
            return GetJavaObject().Call<Int32>("GetVideoHeight");
        }

        private bool Call_IsFrameAvailable()
        {
            return GetJavaObject().Call<bool>("IsFrameAvailable");
        }

        private void Call_SetUnityTexture(Int32 iTextureID)
        {
            GetJavaObject().Call("SetUnityTexture", iTextureID);
        }

        private void Call_SetWindowSize()
        {
            GetJavaObject().Call("SetWindowSize");
        }

        private void Call_SetLooping(bool bLoop)
        {
            GetJavaObject().Call("SetLooping", bLoop);
        }

        private Int32 Call_GetDuration()
        {
            return GetJavaObject().Call<Int32>("GetDuration");
        }
        
        // Returns the percentage (from 0 to 100) by which the current video has been buffered. 
        private Int32 Call_GetBufferedPercentage()
        {
            return GetJavaObject().Call<Int32>("GetBufferedPercentage");
        }

        private Int32 Call_GetError()
        {
            return GetJavaObject().Call<Int32>("GetError");
        }

        private Int32 Call_GetErrorExtra()
        {
            return GetJavaObject().Call<Int32>("GetErrorExtra");
        }

        private void Call_SetUnityActivity()
        {
            GetJavaObject().Call("SetUnityActivity", Utils.GetCurrentActivity());
        }
        
        private MEDIAPLAYER_STATE Call_GetStatus()
        {
            return (MEDIAPLAYER_STATE)GetJavaObject().Call<Int32>("GetStatus");
        }

        void KeepOriginalMaterial()
        {
            if (associatedMeshRenders != null && 0 < associatedMeshRenders.Length)
            {
                originalMaterials           = new Material[associatedMeshRenders.Length];
                originalMaterialColors      = new Color[associatedMeshRenders.Length];

                for (Int32 i = 0; i < associatedMeshRenders.Length; i++)
                {
                    originalMaterials[i]    = associatedMeshRenders[i].material;

                    if (originalMaterials[i] != null)
                    {
                        originalMaterialColors[i]   = originalMaterials[i].color;

                        if (isTransparent)
                        {
                            Color color                 = originalMaterials[i].color;
                            color.a                     = 0;

                            originalMaterials[i].color  = color;
                        }
                    }
                }
            }
            else if (associatedRawImages != null && 0 < associatedRawImages.Length)
            {
                originalMaterials           = new Material[associatedRawImages.Length];
                originalMaterialColors      = new Color[associatedRawImages.Length];

                for (Int32 i = 0; i < associatedRawImages.Length; i++)
                {
                    originalMaterials[i]    = associatedRawImages[i].material;
                    
                    if (originalMaterials[i] != null)
                    {
                        originalMaterialColors[i]   = originalMaterials[i].color;

                        if (isTransparent)
                        {
                            Color color                 = originalMaterials[i].color;
                            color.a                     = 0;

                            originalMaterials[i].color  = color;
                        }
                    }
                }
            }
        }

        void RestoreOriginalMaterial()
        {
            if (associatedMeshRenders != null && 0 < associatedMeshRenders.Length)
            {
                for (Int32 i = 0; i < associatedMeshRenders.Length; i++)
                {
                    if (originalMaterials[i] != null)
                    {
                        originalMaterials[i].color  = originalMaterialColors[i];
                    }

                    associatedMeshRenders[i].material       = originalMaterials[i];
                }
            }
            else if (associatedRawImages != null && 0 < associatedRawImages.Length)
            {
                for (Int32 i = 0; i < associatedRawImages.Length; i++)
                {
                    if (originalMaterials[i] != null)
                    {
                        originalMaterials[i].color      = originalMaterialColors[i];
                    }

                    associatedRawImages[i].material     = originalMaterials[i];
                }
            }
        }
        
        // only reture true once
        private bool TryCreateVideoMaterial()
        {
            if (isVideoMaterialCreated)
            {
                return false;
            }
            
            Int32 width     = Call_GetVideoWidth();
            if (width <= 0)
            {
                return false;
            }

            Int32 height    = Call_GetVideoHeight();
            if (height <= 0)
            {
                return false;
            }

            DestroyVideoMaterial();

            if (colorSpace == ColorSpace.Gamma)
            {
                if (isInsideGeometry)
                {
                    videoMaterial       = new Material(Shader.Find("Custom/VideoTexture_I"));
                }
                else
                {
                    videoMaterial       = new Material(Shader.Find("Custom/VideoTexture"));
                }
            }
            else
            {
                if (isInsideGeometry)
                {
                    videoMaterial       = new Material(Shader.Find("Custom/VideoTexture_GC_I"));
                }
                else
                {
                    videoMaterial       = new Material(Shader.Find("Custom/VideoTexture_GC"));
                }
            }

            if (isTransparent)
            {
                videoMaterial.color     = videoMaterialColor = new Color(1, 1, 1, 0);
            }
            else
            {
                videoMaterial.color     = videoMaterialColor = new Color(1, 1, 1, 1);
            }
            
            Texture2D texture           = new Texture2D(width, height, TextureFormat.RGBA32, false);
            
            texture.filterMode          = FilterMode.Bilinear;
            texture.wrapMode            = TextureWrapMode.Clamp;
            
            videoMaterial.mainTexture   = texture;
            
            Call_SetUnityTexture(texture.GetNativeTextureID());
            
            Call_SetWindowSize();

            isVideoMaterialCreated      = true;

            return true;
        }

        private void DestroyVideoMaterial()
        {
            if (videoMaterial != null)
            {
                UnityEngine.Object.Destroy(videoMaterial.mainTexture);
                videoMaterial.mainTexture               = null;

                UnityEngine.Object.Destroy(videoMaterial);
                videoMaterial                           = null;
            }
        }

        private bool SetVideoMaterial()
        {
            if (isVideoMaterialSet)
            {
                return false;
            }
            
            if (associatedMeshRenders != null && 0 < associatedMeshRenders.Length)
            {
                for (Int32 i = 0; i < associatedMeshRenders.Length; i++)
                {
                    associatedMeshRenders[i].material           = videoMaterial;
                }
                
                isVideoMaterialSet      = true;

                if (OnStart != null) { OnStart(); }
            }
            else if (associatedRawImages != null && 0 < associatedRawImages.Length)
            {
                for (Int32 i = 0; i < associatedRawImages.Length; i++)
                {
                    associatedRawImages[i].material             = videoMaterial;
                }
                
                isVideoMaterialSet      = true;
                
                if (OnStart != null) { OnStart(); }
            }
            
            return true;
        }

        private IEnumerator CallPluginAtEndOfFrames()
        {
            while (true)
            {
                // Wait until all frame rendering is done
                yield return new WaitForEndOfFrame();

                if (currentMediaPlayerState == MEDIAPLAYER_STATE.PLAYING)
                {
                    if (TryCreateVideoMaterial())
                    {
                        yield return null;
                    }
                    
                    if (Call_IsFrameAvailable())
                    {
                        if (SetVideoMaterial())
                        {
                            yield return null;
                        }

                        Call_MarkVideoTextureUpdate();
                        GL.IssuePluginEvent(pVideoTextureRenderEventFunc, javaObjectInstanceID);
                    }
                }
            }
        }
    }
}
