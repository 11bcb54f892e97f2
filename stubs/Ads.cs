// Stand-ins for the Google Mobile Ads and StartApp SDKs: each call prints what it does.

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new(); }
    }

    public class InterstitialAd(string adUnitId)
    {
        bool loaded;
        /// <summary>
        /// Here the ad is loaded as soon as LoadAd is called; in the AdMob plugin it loads later.
        /// </summary>
        public void LoadAd(AdRequest request) { loaded = true; Console.WriteLine("AdMob loaded " + adUnitId); }
        public bool IsLoaded() => loaded;
        public void Show() { loaded = false; Console.WriteLine("AdMob shown " + adUnitId); }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void init() => Console.WriteLine("StartApp init");
        public static void loadAd() => Console.WriteLine("StartApp loaded");
        public static void showAd() => Console.WriteLine("StartApp shown");
    }
}
