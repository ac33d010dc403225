namespace weltaRex
{
    /// <summary>
    /// Listener for fetching ad.
    /// </summary>
    public interface IFetchADListener
    {
        /// <summary>
        /// Called when fetching ad completed.
        /// </summary>
        void OnFetchCompleted(ADFetcherResponse response);
    }
}
