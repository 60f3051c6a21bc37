// Stand-in for the ad network's interstitial ad: no ad is fetched, and each is closed at once.
using System;

/// <summary>
/// Counts the ads shown.
/// </summary>
public static class InterstitialAd
{
    public static int shown = 0;

    public static void Show(Action closed)
    {
        shown++;
        Console.WriteLine("Interstitial ad " + shown + " shown and closed");
        closed();
    }
}
