/*
 * Reports scores to the single Google Play Games leaderboard and opens it, both keyed by the one
 * LeaderboardId constant.
 */
using GooglePlayGames;

/// <summary>
/// The game's one leaderboard.
/// </summary>
public static class GameLB
{
    public const string LeaderboardId = "road_score";

    public static void submitScore(int score)
    {
        PlayGamesPlatform.Instance.ReportScore(score, LeaderboardId);
    }

    public static void showLeaderBoard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardId);
    }
}
