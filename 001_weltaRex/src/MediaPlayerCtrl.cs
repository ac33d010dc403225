/*
 * Plays video on Android by driving a Java VideoTexture object through AndroidJavaObject calls,
 * and shows its frames on the associated mesh renderers or raw images. The host calls Setup, which
 * saves the original materials, then Start, then Update every frame. Update loads targetMediaPath
 * once and polls the native status, raising OnReady, OnEnd or OnError on each change. While
 * playing, it builds a video material sized to the video and swaps it onto the targets at the
 * first available frame. Mesh renderers take precedence over raw images. OnDestroy restores the
 * saved materials and releases the native player.
 */
using System;
using UnityEngine;

namespace weltaRex
{
	/// <summary>
	/// 媒體撥放器控制器
	/// </summary>
	class MediaPlayerCtrl : MediaPlayerCtrlBase
	{
        /// <summary>
        /// Makes Update perform the initial load of targetMediaPath once. Load clears it because
        /// Load already issues its own native load.
        /// </summary>
        bool isFirst = true;
        /// <summary>
        /// When set, the first READY transition starts playback from 0.
        /// </summary>
        bool autoPlay = true;

		/// <summary>
		/// Parallel to whichever target array Setup used, and indexed the same way by
		/// RestoreOriginalMaterial.
		/// </summary>
		Material[] originalMaterials;
		Color[] originalMaterialColors;

        /// <summary>
        /// Owned by this class. DestroyVideoMaterial destroys it together with its texture.
        /// </summary>
        Material videoMaterial;
        Color videoMaterialColor;

        /// <summary>
        /// Local copy of the native status. Stop, Pause, Load and UnLoad overwrite it directly, and
        /// Update replaces it with the polled native value whenever the two differ.
        /// </summary>
        MEDIAPLAYER_STATE currentMediaPlayerState = MEDIAPLAYER_STATE.NOT_READY;
        /// <summary>
        /// In milliseconds, refreshed only while PLAYING, so GetCurrentPosition returns the last
        /// position reached during playback.
        /// </summary>
        int currentPosition = 0;
		/// <summary>
		/// Makes the next Play restart from 0 instead of resuming.
		/// </summary>
		bool isStopped = false;
        /// <summary>
        /// Reset by Load and UnLoad so that a material sized to the new video is built.
        /// </summary>
        bool isVideoMaterialCreated = false;
        bool isVideoMaterialSet = false;
        /// <summary>
        /// Records at pause time whether playback should resume when the app comes back.
        /// </summary>
        bool resumeOnUnpause = false;

		/// <summary>
		/// java接口物件
		/// </summary>
        AndroidJavaObject javaObject;

		/// <summary>
		/// 設置
		/// </summary>
		override public void Setup()
		{
            // Must run before OnDestroy, which indexes the arrays filled here.
            KeepOriginalMaterial();
		}

		/// <summary>
		/// 初始化
		/// </summary>
		override public void Start()
		{
            Call_SetUnityActivity();
		}

		/// <summary>
		/// 更新
		/// </summary>
		override public void Update()
		{
            // Nothing happens until a media path is set.
            if (string.IsNullOrEmpty(targetMediaPath))
            {
                return;
            }

            if (isFirst)
            {
                // The initial load plays once, without looping.
                Call_Load(targetMediaPath, 0);
                Call_SetLooping(false);
                isFirst = false;
            }

			// Uses the state from the previous poll, so frames are first pulled on the Update
			// after the status becomes PLAYING.
			if (currentMediaPlayerState == MEDIAPLAYER_STATE.PLAYING)
			{
                TryCreateVideoMaterial();
				Call_UpdateVideoTexture();
				currentPosition = Call_GetCurrentPosition();
			}

			MEDIAPLAYER_STATE state = Call_GetStatus();

			// Callbacks fire only when the status changes, so each transition raises its callback
			// once.
			if (currentMediaPlayerState != state)
			{
				currentMediaPlayerState = state;

				if (currentMediaPlayerState == MEDIAPLAYER_STATE.READY)
				{
                    if (OnReady != null)
                    {
                        OnReady();
                    }

					if (autoPlay)
					{
						ADLogger.Instance.I("auto play video");
                        Call_Play(0);
					}
				}
                else if (currentMediaPlayerState == MEDIAPLAYER_STATE.END)
                {
                    if (OnEnd != null)
                    {
                        OnEnd();
                    }
                }
				else if (currentMediaPlayerState == MEDIAPLAYER_STATE.ERROR)
				{
					// The native codes are cast straight to MEDIAPLAYER_ERROR and turned into text
					// by LogError.
					LogError(
						(MEDIAPLAYER_ERROR)Call_GetError(),
						(MEDIAPLAYER_ERROR)Call_GetErrorExtra()
					);

                    if (OnError != null)
                    {
                        OnError();
                    }
				}
			}
		}

		/// <summary>
		/// 結束
		/// </summary>
		override public void OnDestroy()
		{
			// Restores the original materials first so that the targets no longer point at the
			// video material when it is destroyed.
			RestoreOriginalMaterial();

            DestroyVideoMaterial();

			Call_UnLoad();
			Call_Destroy();
			// A later GetJavaObject call would create a new native object, because the field is
			// cleared here.
			javaObject.Dispose();
			javaObject = null;
		}


		/// <summary>
		/// 程式暫停
		/// </summary>
		/// <param name="bPause">是否暫停</param>
		override public void OnApplicationPause(bool bPause)
		{
			ADLogger.Instance.I("ApplicationPause : " + bPause);
			if (bPause)
			{
				// Resumes only if the video was playing and not stopped. The native Pause is
				// called whatever the state.
				resumeOnUnpause = !isStopped && currentMediaPlayerState == MEDIAPLAYER_STATE.PLAYING;
				Call_Pause();
			}
			else if (resumeOnUnpause)
			{
				resumeOnUnpause = false;
				Call_RePlay();
			}
		}

        override public MEDIAPLAYER_STATE GetCurrentState()
        {
            return currentMediaPlayerState;
        }

        /// <summary>
		/// 播放
		/// </summary>
        override public void Play()
		{
			// After Stop, Play always restarts from 0, whatever state the native side reports.
			if (isStopped)
			{
                Call_Play(0);
				isStopped = false;
				return;
			}

            // From PAUSED it resumes. From READY, STOPPED or END it starts at 0. In NOT_READY,
            // PLAYING or ERROR it does nothing.
            if (currentMediaPlayerState == MEDIAPLAYER_STATE.PAUSED)
            {
                Call_RePlay();
            }
            else if (currentMediaPlayerState == MEDIAPLAYER_STATE.READY || currentMediaPlayerState == MEDIAPLAYER_STATE.STOPPED || currentMediaPlayerState == MEDIAPLAYER_STATE.END)
            {
                Call_Play(0);
            }
		}

		/// <summary>
		/// 停止
		/// </summary>
		override public void Stop()
		{
			// No native stop is issued: playback is paused, and the stop exists only in the local
			// flag, state and position.
			if (currentMediaPlayerState == MEDIAPLAYER_STATE.PLAYING)
			{
				Call_Pause();
			}

			isStopped = true;
			currentMediaPlayerState = MEDIAPLAYER_STATE.STOPPED;
			currentPosition = 0;
		}

		/// <summary>
		/// 暫停
		/// </summary>
		override public void Pause()
		{
			// Has no effect unless the cached state is PLAYING.
			if (currentMediaPlayerState == MEDIAPLAYER_STATE.PLAYING)
			{
				Call_Pause();
				currentMediaPlayerState = MEDIAPLAYER_STATE.PAUSED;
			}
		}

		/// <summary>
		/// 读取檔案
		/// </summary>
		/// <param name="mediaPath">檔案路径</param>
		/// <param name="autoPlay">是否自動播放</param>
		override public void Load(string mediaPath, bool autoPlay)
		{
			// The path is trimmed, and a null path stays null, which makes Update return early.
			targetMediaPath = mediaPath != null ? mediaPath.Trim() : null;
			this.autoPlay = autoPlay;
            this.isFirst = false;

            this.isVideoMaterialCreated = false;
            this.isVideoMaterialSet = false;

            Call_Load(targetMediaPath, 0);

			// Resetting to NOT_READY lets the READY transition, with OnReady and auto play, fire
			// again for the new file.
			currentMediaPlayerState = MEDIAPLAYER_STATE.NOT_READY;
		}

		/// <summary>
		/// 設定音量
		/// </summary>
		/// <param name="fVolume"></param>
		override public void SetVolume(float fVolume)
		{
			Call_SetVolume(fVolume);
		}

		/// <summary>
		/// 取得當前撥放時間
		/// </summary>
		/// <returns></returns>
		override public int GetCurrentPosition()
		{
			return currentPosition;
		}

		/// <summary>
		/// 快轉
		/// </summary>
		/// <param name="iSeek"></param>
		override public void SeekTo(int iSeek)
		{
			Call_SeekTo(iSeek);
		}

		/// <summary>
		/// 取得總共撥放時間
		/// </summary>
		/// <returns></returns>
		override public int GetDuration()
		{
			return Call_GetDuration();
		}

		/// <summary>
		/// 取得暫存百分比
		/// </summary>
		/// <returns></returns>
		override public int GetBufferedPercentage()
		{
			return Call_GetBufferedPercentage();
		}


		/// <summary>
		/// 取得影片解析度寬度
		/// </summary>
		/// <returns></returns>
		override public int GetVideoWidth()
		{
			return Call_GetVideoWidth();
		}

		/// <summary>
		/// 取得影片解析度長度
		/// </summary>
		/// <returns></returns>
		override public int GetVideoHeight()
		{
			return Call_GetVideoHeight();
		}

		/// <summary>
		/// 卸載影片
		/// </summary>
		override public void UnLoad()
		{
            isVideoMaterialCreated = false;
            isVideoMaterialSet = false;
			Call_UnLoad();
            // Update will replace this with the native status on its next poll if they differ.
            currentMediaPlayerState = MEDIAPLAYER_STATE.NOT_READY;
		}

        override public void SetAlpha(float alpha)
        {
            // Ignored until the video material exists. Only alpha changes; the stored RGB is kept.
            if (videoMaterial != null)
            {
                videoMaterialColor.a = alpha;
                videoMaterial.color = videoMaterialColor;
            }
        }
        #region private method

        /// <summary>
		/// 取得java介面
		/// </summary>
		/// <returns></returns>
		AndroidJavaObject GetJavaObject()
		{
			// Created lazily on first use, so any Call_ method also creates the native object.
			if (javaObject == null)
			{
                javaObject = new AndroidJavaObject("com.braribex.ad.video.VideoTexture");
			}
			return javaObject;
		}

		/// <summary>
		/// 取消初始化VideoTexture
		/// </summary>
		void Call_Destroy()
		{
			GetJavaObject().Call("Destroy");
		}

		/// <summary>
		/// 卸載影片
		/// </summary>
		void Call_UnLoad()
		{
			GetJavaObject().Call("UnLoad");
		}

		/// <summary>
		/// 讀取影片
		/// </summary>
		/// <param name="strFileName">影片名稱(assets路徑名)</param>
		/// <param name="iSeek">起始時間</param>
		/// <returns></returns>
		bool Call_Load(String strFileName, int iSeek)
		{
			return GetJavaObject().Call<bool>("Load", strFileName, iSeek);
		}

		/// <summary>
		/// 更新影片VideoTexture
		/// </summary>
		void Call_UpdateVideoTexture()
		{
			// The materials are swapped only once a real frame is available, so the targets keep
			// their original look until video appears.
			if (!Call_IsFrameAvailable())
			{
				return;
			}

            SetVideoMaterial();

			GetJavaObject().Call("UpdateVideoTexture");
		}

		/// <summary>
		/// 設定音量
		/// </summary>
		/// <param name="fVolume"></param>
		void Call_SetVolume(float fVolume)
		{
			GetJavaObject().Call("SetVolume", fVolume);
		}

		/// <summary>
		/// 快轉時間
		/// </summary>
		/// <param name="iSeek">時間(毫秒)</param>
		void Call_SeekTo(int iSeek)
		{
			GetJavaObject().Call("SeekTo", iSeek);
		}

		/// <summary>
		/// 取得當前影片撥放時間
		/// </summary>
		/// <returns></returns>
		int Call_GetCurrentPosition()
		{
			return GetJavaObject().Call<int>("GetCurrentPosition");
		}
		/// <summary>
		/// 撥放影片
		/// </summary>
		/// <param name="iSeek">時間(毫秒)</param>
		void Call_Play(int iSeek)
		{
            GetJavaObject().Call("Play", iSeek);
        }
        /// <summary>
		/// Reset
		/// </summary>
		void Call_Reset()
		{
			GetJavaObject().Call("Reset");
		}

		/// <summary>
		/// 停止
		/// </summary>
		void Call_Stop()
		{
			GetJavaObject().Call("Stop");
		}

		/// <summary>
		/// 暫停後繼續撥放
		/// </summary>
		void Call_RePlay()
		{
			GetJavaObject().Call("RePlay");
		}

		/// <summary>
		/// 暫停
		/// </summary>
		void Call_Pause()
		{
			GetJavaObject().Call("Pause");
		}

		/// <summary>
		/// 取得影片解析度寬度
		/// </summary>
		/// <returns></returns>
		int Call_GetVideoWidth()
		{
			return GetJavaObject().Call<int>("GetVideoWidth");
		}

		/// <summary>
		/// 取得影片解析度長度
		/// </summary>
		/// <returns></returns>
		int Call_GetVideoHeight()
		{
			return GetJavaObject().Call<int>("GetVideoHeight");
		}

		/// <summary>
		/// 影片是否有新畫面可更新
		/// </summary>
		/// <returns></returns>
		bool Call_IsFrameAvailable()
		{
			return GetJavaObject().Call<bool>("IsFrameAvailable");
		}

		/// <summary>
		/// 設置TextureID
		/// </summary>
		/// <param name="iTextureID"></param>
		void Call_SetUnityTexture(int iTextureID)
		{
			GetJavaObject().Call("SetUnityTexture", iTextureID);
		}

		/// <summary>
		/// 改變影片螢幕尺寸
		/// </summary>
		void Call_SetWindowSize()
		{
			GetJavaObject().Call("SetWindowSize");
		}

		/// <summary>
		/// 設置影片循環撥放
		/// </summary>
		/// <param name="bLoop"></param>
		void Call_SetLooping(bool bLoop)
		{
			GetJavaObject().Call("SetLooping", bLoop);
		}

		/// <summary>
		/// 取得影片長度
		/// </summary>
		/// <returns></returns>
		int Call_GetDuration()
		{
			return GetJavaObject().Call<int>("GetDuration");
		}

		/// <summary>
		/// 取得暫存的百分比
		/// </summary>
		/// <returns></returns>
		int Call_GetBufferedPercentage()
		{
			return GetJavaObject().Call<int>("GetBufferedPercentage");
		}

		/// <summary>
		/// 取得Error代號
		/// </summary>
		/// <returns></returns>
		int Call_GetError()
		{
			return GetJavaObject().Call<int>("GetError");
		}

		/// <summary>
		/// 取得Error Extra代號
		/// </summary>
		/// <returns></returns>
		int Call_GetErrorExtra()
		{
			return GetJavaObject().Call<int>("GetErrorExtra");
		}

		/// <summary>
		/// 設置unity activity
		/// </summary>
        void Call_SetUnityActivity()
		{
			GetJavaObject().Call("SetUnityActivity", Utils.GetCurrentActivity());
		}

		/// <summary>
		/// 得到當前狀態
		/// </summary>
		MEDIAPLAYER_STATE Call_GetStatus()
		{
			// Converts the native integer directly, so native status codes must follow the enum
			// order, with 0 as NOT_READY.
			return (MEDIAPLAYER_STATE)GetJavaObject().Call<int>("GetStatus");
		}

		void KeepOriginalMaterial()
		{
            // Mesh renderers win when both arrays are set; RestoreOriginalMaterial and
            // SetVideoMaterial use the same order of precedence.
            if (associatedMeshRenders != null && associatedMeshRenders.Length > 0)
            {
                originalMaterials = new Material[associatedMeshRenders.Length];
                originalMaterialColors = new Color[associatedMeshRenders.Length];

                for (int i = 0; i < associatedMeshRenders.Length; ++i)
                {
                    originalMaterials[i] = associatedMeshRenders[i].material;
                    if (originalMaterials[i] != null)
                    {
                        // The saved color keeps the original alpha, even though the live material
                        // is made invisible just below.
                        originalMaterialColors[i] = originalMaterials[i].color;

                        if (isTransparent)
                        {
                            var tempColor = originalMaterials[i].color;
                            tempColor.a = 0.0f;
                            originalMaterials[i].color = tempColor;
                        }
                    }
                }
            }
            else if (associatedRawImages != null && associatedRawImages.Length > 0)
            {
                originalMaterials = new Material[associatedRawImages.Length];
                originalMaterialColors = new Color[associatedRawImages.Length];

                for (int i = 0; i < associatedRawImages.Length; ++i)
                {
                    originalMaterials[i] = associatedRawImages[i].material;
                    if (originalMaterials[i] != null)
                    {
                        originalMaterialColors[i] = originalMaterials[i].color;

                        if (isTransparent)
                        {
                            var tempColor = originalMaterials[i].color;
                            tempColor.a = 0.0f;
                            originalMaterials[i].color = tempColor;
                        }
                    }
                }
            }
		}

        void RestoreOriginalMaterial()
        {
            if (associatedMeshRenders != null && associatedMeshRenders.Length > 0)
            {
                for (int i = 0; i < associatedMeshRenders.Length; ++i)
                {
                    if (originalMaterials[i] != null)
                    {
                        originalMaterials[i].color = originalMaterialColors[i];
                    }

                    // Entries are assigned back even when null.
                    associatedMeshRenders[i].material = originalMaterials[i];
                } 
            }
            else if (associatedRawImages != null && associatedRawImages.Length > 0)
            {
                for (int i = 0; i < associatedRawImages.Length; ++i)
                {
                    if (originalMaterials[i] != null)
                    {
                        originalMaterials[i].color = originalMaterialColors[i];
                    }

                    associatedRawImages[i].material = originalMaterials[i];
                } 
            }
        }

        void TryCreateVideoMaterial()
        {
            if (isVideoMaterialCreated)
            {
                return;
            }

            // Called every PLAYING frame until the native side reports a positive width and
            // height.
            int videoWidth = Call_GetVideoWidth();
            if (videoWidth <= 0)
            {
                return;
            }

            int videoHeight = Call_GetVideoHeight();
            if (videoHeight <= 0)
            {
                return;
            }

            // Clears any material left over from a previously loaded video.
            DestroyVideoMaterial();

            // The shader is picked from the color space and the geometry side. Gamma uses
            // VideoTexture, or VideoTexture_I when inside the geometry; any other color space uses
            // the _GC versions.
            if (colorSpace == ColorSpace.Gamma)
            {
                if (isInsideGeometry)
                {
                    videoMaterial = new Material(Shader.Find("Custom/VideoTexture_I"));
                }
                else
                {
                    videoMaterial = new Material(Shader.Find("Custom/VideoTexture"));
                }
            }
            else
            {
                if (isInsideGeometry)
                {
                    videoMaterial = new Material(Shader.Find("Custom/VideoTexture_GC_I"));
                }
                else
                {
                    videoMaterial = new Material(Shader.Find("Custom/VideoTexture_GC"));
                }
            }

            // A transparent player starts at alpha 0 and relies on SetAlpha to fade in.
            if (isTransparent)
            {
                videoMaterial.color = videoMaterialColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            }
            else
            {
                videoMaterial.color = videoMaterialColor = Color.white;
            }

            // Sized to the video with no mipmaps; a 1920×1080 video gives a 1920×1080 RGBA32
            // texture.
            Texture2D newTexture = new Texture2D(videoWidth, videoHeight, TextureFormat.RGBA32, false);
			newTexture.filterMode = FilterMode.Bilinear;
			newTexture.wrapMode = TextureWrapMode.Clamp;

			videoMaterial.mainTexture = newTexture;
            Call_SetUnityTexture(newTexture.GetNativeTextureID());
            Call_SetWindowSize();
            // Set only after the native side holds the texture, so this setup runs once per loaded
            // video.
            isVideoMaterialCreated = true;
        }

        void DestroyVideoMaterial()
        {
            if (videoMaterial != null)
            {
                // The texture is destroyed before the material that references it.
                UnityEngine.Object.Destroy(videoMaterial.mainTexture);
                videoMaterial.mainTexture = null;
                UnityEngine.Object.Destroy(videoMaterial);
                videoMaterial = null;
            }
        }

        void SetVideoMaterial()
		{
            if (isVideoMaterialSet)
            {
                return;
            }

            // If both target arrays are empty, the flag stays false, this check repeats on each
            // new frame, and OnStart never fires.
            if (associatedMeshRenders != null && associatedMeshRenders.Length > 0)
            {
                for (int i = 0; i < associatedMeshRenders.Length; ++i)
                {
                    associatedMeshRenders[i].material = videoMaterial;
                }

                isVideoMaterialSet = true;

                if (OnStart != null)
                {
                    OnStart();
                }
            }
            else if (associatedRawImages != null && associatedRawImages.Length > 0)
            {
                for (int i = 0; i < associatedRawImages.Length; ++i)
                {
                    associatedRawImages[i].material = videoMaterial;
                }

                isVideoMaterialSet = true;

                if (OnStart != null)
                {
                    OnStart();
                }
            }
		}
		#endregion
	}
}
