// Stand-in for Google Mobile Ads (no ad network here): ads load at once, a tap tells the listener,
// and a shown interstitial covers the device's screen until back.
using Android.App;
using Android.Content;

namespace Android.Gms.Ads
{
    public static class MobileAds { public static void Initialize(Context context) { } }

    public class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded() { }
        public virtual void OnAdClicked() { }
    }

    public class AdRequest { public class Builder { public AdRequest Build() => new AdRequest(); } }
    public class AdSize { public static readonly AdSize Banner = new AdSize(); }

    public class AdView : Android.Views.View
    {
        public AdView(Context context) => Context = context;
        public string AdUnitId { get; set; }
        public AdSize AdSize { get; set; }
        public AdListener AdListener { get; set; }
        public void LoadAd(AdRequest request) => AdListener?.OnAdLoaded();
        internal override string Shown => AdUnitId;
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context) { }
        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded { get; private set; }
        public void LoadAd(AdRequest request) { IsLoaded = true; AdListener?.OnAdLoaded(); }
        public void Show() => Device.Interstitial = this;
    }
}
