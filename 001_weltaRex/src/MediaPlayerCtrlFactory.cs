using UnityEngine;

namespace weltaRex
{
    class MediaPlayerCtrlFactory
    {
        public static MediaPlayerCtrlBase CreateMediaPlayer()
        {
            MediaPlayerCtrlBase mpc = SystemInfo.graphicsMultiThreaded ? (MediaPlayerCtrlBase)new MediaPlayerCtrlMT() : new MediaPlayerCtrl(); 
            return mpc;
        }
    }
}
