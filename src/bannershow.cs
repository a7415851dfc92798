using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class bannershow : MonoBehaviour {

    private BannerView bannerView;

    public void GoogleBan()
    {
        RequestBanner();
    }

	public void Start () {


        RequestBanner();

	}

    /// <summary>
    /// Each call builds a new BannerView and destroys the one before it.
    /// </summary>
    private void RequestBanner()
    {
       
        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

        if (bannerView != null) {
            bannerView.Destroy();
        }
        // Create a 320x50 banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);

    }
}
