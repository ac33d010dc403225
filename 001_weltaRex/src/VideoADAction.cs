using UnityEngine;

namespace weltaRex
{
    public class VideoADAction
    {
        public static string UNKNOWN = "unknown";

        /**
         * Mute the Video.
         */
        public static string MUTE = "mute";

        /**
         * Unmute the Video.
         */
        public static string UNMUTE = "unmute";

        /**
         * Invitation to action that can be accepted of declined by the user.
         */
        public static string ACCEPTINVITATIONLINEAR = "acceptInvitationLinear";

        /**
         * User wants to pause the Video.
         */
        public static string PAUSE = "pause";

        /**
         * User wants to resume the Video.
         */
        public static string RESUME = "resume";

        /**
         * User wants to rewind the Video.
         */
        public static string REWIND = "rewind";

        /**
         * User wants to skip the Video.
         */
        public static string SKIP = "skip";
    }
}
