/*
 * Picks the multithreaded-graphics player or the plain Android player from SystemInfo.
 */
using UnityEngine;

namespace weltaRex
{
    class MediaPlayerCtrlFactory
    {
        public static MediaPlayerCtrlBase CreateMediaPlayer()
        {
            return SystemInfo.graphicsMultiThreaded ? (MediaPlayerCtrlBase)new MediaPlayerCtrlMT() : new MediaPlayerCtrl(); 
        }
    }
}
