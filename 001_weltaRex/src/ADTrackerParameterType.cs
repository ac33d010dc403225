namespace weltaRex
{
    internal enum ADTrackerParameterType
    {
        /// <summary>
        /// To get the watch time parameter for the reported link from AD client. Mostly,
        /// the value is the video position when the ad video triggered this track event.
        /// </summary>
        AD_TRACKER_PARAMETER_TYPE_WATCH_TIME = 0,
        /// <summary>
        /// To get the event name parameter for the reported link from AD client.
        /// </summary>
        AD_TRACKER_PARAMETER_TYPE_EVENT_NAME = 1,
        /// <summary>
        /// To get the object name parameter for the reported link from AD client.
        /// </summary>
        AD_TRACKER_PARAMETER_TYPE_OBJECT_NAME = 2,
        /// <summary>
        /// To get the effective watch time parameter for the reported link from
        /// AD client. Mostly, the value is the effective video position when the
        /// ad video triggered this track event.
        /// </summary>
        AD_TRACKER_PARAMETER_TYPE_EFFECTIVE_WATCH_TIME = 3
    }
}
