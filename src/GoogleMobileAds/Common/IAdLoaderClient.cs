using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // <summary>
    // Client for the AdLoader.
    // </summary>
    public interface IAdLoaderClient
    {
        // <summary>
        // Occurs when an ad fails to load.
        // </summary>
        event System.EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // <summary>
        // Occurs when a custom native ad is loaded.
        // </summary>
        event System.EventHandler<CustomNativeEventArgs>
                OnCustomNativeTemplateAdLoaded;

        // <summary>
        // Makes a request for native ads.
        // </summary>
        // <param name="request"> Request for a native ad. </param>
        void LoadAd(AdRequest request);
    }
}
