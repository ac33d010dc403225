using System;
using UnityEngine;
using UnityEngine.UI;

namespace weltaRex
{
    /// <summary>
    /// 媒體撥放器控制器
    /// </summary>
    abstract class MediaPlayerCtrlBase
    {
        /// <summary>
        /// 撥放器狀態
        /// </summary>
        public enum MEDIAPLAYER_STATE
        {
            NOT_READY = 0,
            READY,
            END,
            PLAYING,
            PAUSED,
            STOPPED,
            ERROR
        }

        /// <summary>
        /// 撥放器錯誤
        /// </summary>
        public enum MEDIAPLAYER_ERROR
        {
            MEDIA_ERROR_NOT_VALID_FOR_PROGRESSIVE_PLAYBACK = 200,
            MEDIA_ERROR_IO = -1004,
            MEDIA_ERROR_MALFORMED = -1007,
            MEDIA_ERROR_TIMED_OUT = -110,
            MEDIA_ERROR_UNSUPPORTED = -1010,
            MEDIA_ERROR_SERVER_DIED = 100,
            MEDIA_ERROR_UNKNOWN = 1
        };

        /// <summary>
        /// 宿主物件
        /// </summary>
        public MonoBehaviour host;

        /// <summary>
        /// 目標影音路徑
        /// </summary>
        public String targetMediaPath;

        /// <summary>
        /// 是否透明
        /// </summary>
        public bool isTransparent;

        /// <summary>
        /// 是否在球體內部
        /// </summary>
        public bool isInsideGeometry;

        /// <summary>
        /// color space
        /// </summary>
        public ColorSpace colorSpace;

        /// <summary>
        /// 相關聯的mesh renderers
        /// </summary>
        public MeshRenderer[] associatedMeshRenders;

        /// <summary>
        /// 相關聯的raw images
        /// </summary>
        public RawImage[] associatedRawImages;

        /// <summary>
        /// 影片ok時
        /// </summary>
        public System.Action OnReady;

        /// <summary>
        /// 開始
        /// </summary>
        public System.Action OnStart;

        /// <summary>
        /// 播放結束
        /// </summary>
        public System.Action OnEnd;

		/// <summary>
		/// 錯誤
		/// </summary>
        public System.Action OnError;

        /// <summary>
        /// 設置
        /// </summary>
        public abstract void Setup();

        /// <summary>
        /// 初始化
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// 更新
        /// </summary>
        public abstract void Update();

        /// <summary>
        /// 結束
        /// </summary>
        public abstract void OnDestroy();

        /// <summary>
        /// 程式暫停
        /// </summary>
        /// <param name="bPause">是否暫停</param>
        public abstract void OnApplicationPause(bool bPause);

        /// <summary>
        /// 目前狀態
        /// </summary>
        public abstract MEDIAPLAYER_STATE GetCurrentState();

        /// <summary>
        /// 播放
        /// </summary>
        public abstract void Play();

        /// <summary>
        /// 停止
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// 暫停
        /// </summary>
        public abstract void Pause();

        /// <summary>
        /// 读取檔案
        /// </summary>
        /// <param name="mediaPath">檔案路径</param>
        /// <param name="autoPlay">是否自動播放</param>
        public abstract void Load(string mediaPath, bool autoPlay);

        /// <summary>
        /// 設定音量
        /// </summary>
        public abstract void SetVolume(float fVolume);

        /// <summary>
        /// 取得當前撥放時間
        /// </summary>
        public abstract int GetCurrentPosition();

        /// <summary>
        /// 快轉
        /// </summary>
        /// <param name="iSeek">毫秒</param>
        public abstract void SeekTo(int iSeek);

        /// <summary>
        /// 取得總共撥放時間
        /// </summary>
        public abstract int GetDuration();

        /// <summary>
        /// 取得暫存百分比
        /// </summary>
        /// <returns></returns>
        public abstract int GetBufferedPercentage();

        /// <summary>
        /// 取得影片解析度寬度
        /// </summary>
        /// <returns></returns>
        public abstract int GetVideoWidth();

        /// <summary>
        /// 取得影片解析度長度
        /// </summary>
        /// <returns></returns>
        public abstract int GetVideoHeight();

        /// <summary>
        /// 卸載影片
        /// </summary>
        public abstract void UnLoad();

        public abstract void SetAlpha(float alpha);

        /// <summary>
        /// 提示錯誤訊息
        /// </summary>
        /// <param name="iCode"></param>
        /// <param name="iCodeExtra"></param>
        protected void LogError(MEDIAPLAYER_ERROR iCode, MEDIAPLAYER_ERROR iCodeExtra)
        {
            String str = "";
            switch (iCode)
            {
                case MEDIAPLAYER_ERROR.MEDIA_ERROR_SERVER_DIED:
                    str = "MEDIA_ERROR_SERVER_DIED";
                    break;
                case MEDIAPLAYER_ERROR.MEDIA_ERROR_UNKNOWN:
                    str = "MEDIA_ERROR_UNKNOWN";
                    break;
                case MEDIAPLAYER_ERROR.MEDIA_ERROR_NOT_VALID_FOR_PROGRESSIVE_PLAYBACK:
                    str = "MEDIA_ERROR_NOT_VALID_FOR_PROGRESSIVE_PLAYBACK";
                    break;
                default:
                    str = "Unknown error " + iCode;
                    break;
            }
            str += " ";
            switch (iCodeExtra)
            {
                case MEDIAPLAYER_ERROR.MEDIA_ERROR_IO:
                    str += "MEDIA_ERROR_IO";
                    break;
                case MEDIAPLAYER_ERROR.MEDIA_ERROR_MALFORMED:
                    str += "MEDIA_ERROR_MALFORMED";
                    break;
                case MEDIAPLAYER_ERROR.MEDIA_ERROR_TIMED_OUT:
                    str += "MEDIA_ERROR_TIMED_OUT";
                    break;
                case MEDIAPLAYER_ERROR.MEDIA_ERROR_UNSUPPORTED:
                    str += "MEDIA_ERROR_UNSUPPORTED";
                    break;
                default:
                    str += "Unknown error " + iCodeExtra;
                    break;
            }
            ADLogger.Instance.E(str);
        }
    }
}
