// Stand-in for AdBuddiz's Unity plug-in (an ad service, not the service): CacheAds caches an ad when a
// publisher key is set; ShowAd shows the cached ad, which the user closes at once.
using System;

public static class AdBuddizBinding
{
    public enum ABLogLevel { Info, Error, Silent }
    static string publisherKey;
    static bool cached;

    public static void SetLogLevel(ABLogLevel level) { }
    public static void SetAndroidPublisherKey(string key) { publisherKey = key; }

    public static void CacheAds()
    {
        cached = !string.IsNullOrEmpty(publisherKey);
        if (cached) AdBuddizManager.didCacheAd?.Invoke();
        else AdBuddizManager.didFailToShowAd?.Invoke("no publisher key");
    }

    public static void ShowAd()
    {
        if (!cached) { AdBuddizManager.didFailToShowAd?.Invoke("no ad cached"); return; }
        AdBuddizManager.didShowAd?.Invoke();
        AdBuddizManager.didHideAd?.Invoke();
    }

    public static void LogNative(string message) { Console.WriteLine("AdBuddiz: " + message); }
}

public static class AdBuddizManager
{
    public static Action<string> didFailToShowAd;
    public static Action didCacheAd, didShowAd, didClick, didHideAd;
}
