// Stand-ins for the ad services (UnityEngine.Advertisements and GoogleMobileAds.Api): no ad is ever
// shown or loaded; they only record what the game asked for.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        /// <summary>True from Show until the host calls End.</summary>
        public static bool isShowing { get; private set; }
        public static void Initialize(string gameId) => isInitialized = true;
        public static void Show() => isShowing = true;
        /// <summary>Stand-in: the shown ad ends.</summary>
        public static void End() => isShowing = false;
        /// <summary>Stand-in: back to a fresh start.</summary>
        public static void Clear() { isInitialized = false; isShowing = false; }
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize { public static readonly AdSize Banner = new AdSize(); }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class BannerView
    {
        /// <summary>Stand-in: every banner asked to load, in order.</summary>
        public static readonly List<BannerView> loaded = new List<BannerView>();
        public readonly string adUnitId;
        public readonly AdSize size;
        public readonly AdPosition position;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; this.size = size; this.position = position; }
        public void LoadAd(AdRequest request) => loaded.Add(this);
        /// <summary>Stand-in: no banner is ever shown, so there is nothing to take down.</summary>
        public void Destroy() { }
    }
}
