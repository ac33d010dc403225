namespace weltaRex
{
    /// <summary>
    /// The ad type. The type of ask determines how and with what the user can interact.
    /// </summary>
    public enum ADType
    {
        AD_TYPE_UNKNOWN = -1,
        /// <summary>
        /// Ad type of banner.
        /// </summary>
        AD_TYPE_BANNER = 0,
        /// <summary>
        /// Ad type of placement.
        /// </summary>
        AD_TYPE_PLACEMENT = 1,
        /// <summary>
        /// Ad type of video.
        /// </summary>
        AD_TYPE_VIDEO = 2,
        /// <summary>
        /// Ad type of 360 video.
        /// </summary>
        AD_TYPE_360VIDEO = 3,
        /// <summary>
        /// Ad type of endgame.
        /// </summary>
        AD_TYPE_ENDGAME = 4,
        /// <summary>
        /// Ad type of 3D model.
        /// </summary>
        AD_TYPE_3DMODEL = 5,
        /// <summary>
        /// Ad type of 3D placement.
        /// </summary>
        AD_TYPE_3DPLACEMENT = 6,
        /// <summary>
        /// Ad type of mixed.
        /// </summary>
        AD_TYPE_MIXED = 7,
        /// <summary>
        /// Ad type of expand ad in scene.
        /// </summary>
        AD_TYPE_EXPANDADINSCENE = 8,
        /// <summary>
        /// Ad type of expand ad in app.
        /// </summary>
        AD_TYPE_EXPANDADINAPP = 9
    }
}
