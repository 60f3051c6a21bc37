namespace GooglePlayGames
{
    /// <summary>
    /// Configuration constants for the Google Play Games SDK.
    /// </summary>
    public static class GameInfo
    {
        private const string UnescapedApplicationId = "APPID";
        private const string UnescapedIosClientId = "CLIENTID";

        public const string ApplicationId = "YOUR_APPLICATION_ID";

        public const string IosClientId = "__CLIENTID__";


        /// <summary>
        /// Returns <c>true</c> if the ApplicationId was configured in the GUI;
        /// otherwise <c>false</c>.
        /// </summary>
        /// <returns><c>true</c>, if id configured, <c>false</c> otherwise.</returns>
        public static bool ApplicationIdInitialized()
        {
            // ToEscapedToken("APPID") gives "__APPID__". The id counts as set only if
            // ApplicationId differs from that token.
            return !ApplicationId.Equals(ToEscapedToken(UnescapedApplicationId));
        }

        public static bool IosClientIdInitialized()
        {
            // This follows the same rule, using "__CLIENTID__".
            return !IosClientId.Equals(ToEscapedToken(UnescapedIosClientId));
        }

        private static string ToEscapedToken(string token)
        {
            return string.Format("__{0}__", token);
        }
    }
}
