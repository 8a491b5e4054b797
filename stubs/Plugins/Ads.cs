// Stand-ins for the ad plugins (Unity Ads, Heyzap, AdMob through the Android native plugin): there is no ad
// network here. Nothing is shown: Unity Ads answers Failed (only a test's own call may set another result),
// Heyzap never has an ad, and the AdMob banner only keeps whether it is on screen.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // What a shown ad reports. Failed: no ad network. Only a test's own call sets another value.
        public static ShowResult result = ShowResult.Failed;
        public static void Initialize(string gameId) => Debug.Log("Unity Ads: initialized, no ad network");
        public static void Show() => Show(null, null);
        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Unity Ads: " + (zoneId ?? "video") + " " + result);
            options?.resultCallback?.Invoke(result);
        }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static void Start(string publisherId, int options) => Debug.Log("Heyzap: started, no ad network");
    }

    public static class HZInterstitialAd
    {
        public static void show() => Debug.Log("Heyzap: no interstitial available");
    }

    public static class HZVideoAd
    {
        public static void Fetch() { }
        public static bool IsAvailable() => false;
        public static void Show() { }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        internal static AdDisplayListener listener;
        public static void Fetch() { }
        public static void fetch() { }
        public static bool isAvailable() => false;
        public static void show() { }
        public static void setDisplayListener(AdDisplayListener l) => listener = l;
    }
}

public enum GoogleGender { Unknown, Male, Female }
public enum AndroidMonth { JANUARY, FEBRUARY, MARCH, APRIL, MAY, JUNE, JULY, AUGUST, SEPTEMBER, OCTOBER, NOVEMBER, DECEMBER }
public enum GADBannerSize { BANNER, SMART_BANNER }

public class GoogleMobileAdBanner
{
    public bool IsOnScreen { get; private set; }
    public void Show() { IsOnScreen = true; Debug.Log("AdMob: banner shown"); }
    public void Hide() { IsOnScreen = false; Debug.Log("AdMob: banner hidden"); }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    public string bannerUnitId, interstitialUnitId;
    public void Init(string bannersUnitId) => bannerUnitId = bannersUnitId;
    public void SetInterstisialsUnitID(string unitId) => interstitialUnitId = unitId;
    public void SetGender(GoogleGender gender) { }
    public void AddKeyword(string keyword) { }
    public void SetBirthday(int year, AndroidMonth month, int day) { }
    public void TagForChildDirectedTreatment(bool tag) { }
    public void StartInterstitialAd() { }
    public void LoadInterstitialAd() { }
    public void ShowInterstitialAd() => Debug.Log("AdMob: no interstitial loaded");
    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) => new GoogleMobileAdBanner();
}
