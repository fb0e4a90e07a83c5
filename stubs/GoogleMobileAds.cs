// Stand-in for AdMob's Unity plug-in (an ad service, not the service): an ad loads when it has an ad
// unit id and fails with a message when it has none; a loaded interstitial shows once and is closed
// by the user at once.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }
    public class AdSize { public static readonly AdSize SmartBanner = new AdSize(); }
    public enum AdPosition { Bottom }
    public enum Gender { Male }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string id) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder SetGender(Gender gender) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool tag) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public abstract class Ad
    {
        readonly string adUnitId;
        protected bool loaded;
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        protected Ad(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (loaded) AdLoaded?.Invoke(this, EventArgs.Empty);
            else AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
        }

        protected void Open()
        {
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdClosing?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        /// <summary>Banners loaded and not yet destroyed.</summary>
        public static int Shown;
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId)
        {
            AdLoaded += (s, e) => Shown++;
        }
        public void Destroy()
        {
            if (loaded) Shown--;
            loaded = false;
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }
        public bool IsLoaded() => loaded;
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Open();
        }
    }
}
