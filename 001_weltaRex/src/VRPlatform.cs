namespace weltaRex
{
    internal enum VRPlatform
    {
        /// <summary>
        /// Platform of Google Cardboard.
        /// </summary>
        CardBoard,
        /// <summary>
        /// Platform of Google Daydream.
        /// </summary>
        DayDream,
        /// <summary>
        /// Platform of Samsung Gear VR.
        /// </summary>
        GearVR,
        /// <summary>
        /// Platform of BRARIBEX VIVE Wave.
        /// </summary>
        WaveVR,
        /// <summary>
        /// Platform is unknown.
        /// </summary>
        Unknown
    }
}
