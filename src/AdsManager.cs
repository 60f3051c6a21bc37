using UnityEngine;

/// <summary>
/// Interstitial ads, and the count of game overs between them.
/// </summary>
public static class AdsManager
{
    public static int AdGap = 0;

    /// <summary>
    /// Shows an interstitial; with quit set, the game quits once the ad is closed.
    /// </summary>
    public static void ShowInterstitial(bool quit)
    {
        InterstitialAd.Show(() =>
        {
            if (quit)
            {
                Application.Quit();
            }
        });
    }
}
