namespace weltaRex
{
    /// <summary>
    /// Error type when fetching ads.
    /// </summary>
    public enum ADFetcherErrorType
    {
        ADFETCHER_ERROR_TYPE_UNKNOWN = -1,
        /// <summary>
        /// There is no error happened when fetching ads.
        /// </summary>
        ADFETCHER_ERROR_TYPE_OK = 0,
        /// <summary>
        /// Unacceptable parameters.
        /// </summary>
        ADFETCHER_ERROR_TYPE_ERRORPARAMETERS = 1,
        /// <summary>
        /// There is no internet connection.
        /// </summary>
        ADFETCHER_ERROR_TYPE_NOINTERNET = 2,
        /// <summary>
        /// There is no connection to the AD provider server.
        /// </summary>
        ADFETCHER_ERROR_TYPE_NOCONNECTION = 3,
        /// <summary>
        /// There is no AD from AD provider server.
        /// </summary>
        ADFETCHER_ERROR_TYPE_NOAD = 4,
        /// <summary>
        /// Fail to fetch ad.
        /// </summary>
        ADFETCHER_ERROR_TYPE_FETCHFAILED = 5
    }
}
