using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class bannershow : MonoBehaviour {

    public void GoogleBan()
    {
        RequestBanner();
    }

	public void Start () {


        RequestBanner();

	}

    /// <summary>
    /// Each call builds a separate BannerView, and nothing here keeps or destroys an earlier one.
    /// </summary>
    private void RequestBanner()
    {
       
        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

        // Create a 320x50 banner at the top of the screen.
        BannerView bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);

    }
}
