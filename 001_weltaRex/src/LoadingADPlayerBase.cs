namespace weltaRex
{
    /// <summary>
    /// Base of the players that show the ad of a loading controller. The controller sets
    /// loadingController and listener, calls PlayAD once its ad is fetched, and OnDestroy when it
    /// is destroyed itself.
    /// </summary>
    abstract class LoadingADPlayerBase
    {
        internal LoadingControllerBase loadingController;
        internal ILoadingADPlayerListener listener;

        internal abstract void PlayAD(AD ad);

        internal abstract void OnAction(string action);

        internal abstract float GetADPlayedTime();

        internal abstract void OnLoadingComplete();

        internal abstract void FireSkipTracker(float adPlayedTime);

        internal abstract void OnSkipAD();

        internal virtual void OnDestroy()
        {
        }

        protected void NotifyPlayingAD()
        {
            if (listener != null)
            {
                listener.OnPlayingAD();
            }
        }

        protected void NotifyFinishedPlayingAD()
        {
            if (listener != null)
            {
                listener.OnFinishedPlayingAD();
            }
        }
    }
}
