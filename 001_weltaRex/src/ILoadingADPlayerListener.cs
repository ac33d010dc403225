/*
 * Callbacks the loading ad player makes when ad playback starts and finishes.
 */
namespace weltaRex
{
    internal interface ILoadingADPlayerListener
    {
        void OnPlayingAD();
        void OnFinishedPlayingAD();
    }
}
