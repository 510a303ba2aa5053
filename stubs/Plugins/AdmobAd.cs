// Stand-in for the AdMob ads plug-in's AdmobAd (Google AdMob banner and interstitial ads, not
// available here). There is no network: each request is answered by AdmobAdAgent one frame later.

using UnityEngine;

/// <summary>
/// The ads plug-in's front: requests to load, show and hide a banner and an interstitial. Each
/// answer comes one frame later as an AdmobAdAgent event.
/// </summary>
public class AdmobAd
{
    public enum BannerAdType
    {
    }

    public enum AdLayout
    {
    }

    private static AdmobAd instance;

    private AdmobAd()
    {
    }

    public static AdmobAd Instance()
    {
        if (instance == null)
        {
            instance = new AdmobAd();
        }
        return instance;
    }

    public void Init(string bannerId, string interstitialId)
    {
    }

    public void LoadBannerAd(BannerAdType adType, AdLayout layout, bool isTesting)
    {
        AdmobAdAgent.Answer("banner received", () => AdmobAdAgent.RaiseReceiveAd());
    }

    public void LoadBannerAd(BannerAdType adType, int y, int x, bool isTesting)
    {
        AdmobAdAgent.Answer("banner received", () => AdmobAdAgent.RaiseReceiveAd());
    }

    /// <summary>
    /// The banner's size in screen pixels: the plain 320 x 50 banner.
    /// </summary>
    public Vector2 GetAdSizeInPixels(BannerAdType adType)
    {
        return new Vector2(320f, 50f);
    }

    public void ShowBannerAd()
    {
        AdmobAdAgent.Answer("banner shown", () => AdmobAdAgent.RaiseAdShown());
    }

    public void HideBannerAd()
    {
        AdmobAdAgent.Answer("banner hidden", () => AdmobAdAgent.RaiseAdHidden());
    }

    public void RefreshBannerAd()
    {
    }

    public void DestroyBannerAd()
    {
    }

    public void LoadInterstitialAd(bool isTesting)
    {
        AdmobAdAgent.Answer("interstitial received", () => AdmobAdAgent.RaiseReceiveAdInterstitial());
    }

    /// <summary>
    /// The interstitial is presented one frame later and dismissed (the user closing it) the
    /// frame after.
    /// </summary>
    public void ShowInterstitialAd()
    {
        AdmobAdAgent.Answer("interstitial shown", () =>
        {
            AdmobAdAgent.RaisePresentScreenInterstitial();
            AdmobAdAgent.Answer("interstitial dismissed", () => AdmobAdAgent.RaiseDismissScreenInterstitial());
        });
    }

    public void DisableAd()
    {
    }

    public void EnableAd()
    {
    }
}

namespace AdmobAdLib
{
    /// <summary>
    /// There only so the namespace AdmobAdLib exists (the game has `using AdmobAdLib;`).
    /// </summary>
    public static class AdmobAdLibNamespace
    {
    }
}
