// Stand-in for the Google Play Games sign-in and leaderboard service: the boards are kept here,
// each with its best score.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    /// <summary>
    /// The service; it signs in with GameInfo's application id.
    /// </summary>
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();

        public Dictionary<string, long> best = new Dictionary<string, long>();

        public void ReportScore(long score, string leaderboardId)
        {
            if (GameInfo.ApplicationIdInitialized())
            {
                best.TryGetValue(leaderboardId, out long old);
                best[leaderboardId] = Math.Max(old, score);
            }
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            best.TryGetValue(leaderboardId, out long score);
            Console.WriteLine("Leaderboard " + leaderboardId + ": best " + score);
        }
    }
}
