// Ad stand-in (ad service, not rebuilt): an interstitial that loads on request and only logs when
// shown; the banner is declared.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        readonly string unitId;
        bool loaded;
        public InterstitialAd(string adUnitId) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show() { Debug.Log("Interstitial shown: " + unitId); }
    }

    public class BannerView { }
}
