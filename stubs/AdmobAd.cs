// Stand-in for the AdmobAd plug-in (an ad network). No network: a requested interstitial is ready
// at once, and showing a ready one writes a line to standard output.
using System;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();
    bool loaded;

    public static AdmobAd Instance() => instance;

    public void LoadInterstitialAd(bool hidden) => loaded = true;

    public void ShowInterstitialAd()
    {
        if (!loaded) return;
        loaded = false;
        Console.WriteLine("AdmobAd: interstitial shown");
    }
}
