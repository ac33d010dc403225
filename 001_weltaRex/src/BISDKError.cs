/*
 * Holds string constants naming the error kinds a client can receive when an ad cannot be shown.
 */
namespace weltaRex
{
    /// <summary>
    /// Each constant's value equals its own name, so it compares directly with received error
    /// strings.
    /// </summary>
    public class BISDKError
    {

        ///tells that server returns no video or image or there is error while handling the respond. Default action is skip.
        public const string ERROR_SERVER_ERROR = "ERROR_SERVER_ERROR";

        ///tells that client fails to load both video and image from asset bundle, so there is no asset to play. Default action is skip.
        public const string ERROR_ASSET_ERROR = "ERROR_ASSET_ERROR";
    }
}
