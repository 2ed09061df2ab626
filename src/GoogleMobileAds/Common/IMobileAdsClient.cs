namespace GoogleMobileAds.Common
{
    // <summary>
    // Mobile ads client.
    // </summary>
    public interface IMobileAdsClient
    {
        // <summary>
        // Initializes the mobile ads SDK. This is an optional step since the SDK
        // initializes automatically when an ad is requested. This method should be
        // called before any AdRequest is constructed and has no affect on
        // subsequent calls or when called after an AdRequest. This method must be
        // called when the GUI is active. This method consumes all exceptions.
        // </summary>
        // <param name="appId"> The AdMob app identifier. </param>
        void Initialize(string appId);

        // <summary>
        // Sets the application volume in the 0 (silent) and 1 (current device volume) range.
        // This method must be called before initializing the SDK.
        // </summary>
        // <param name="volume">Volume.</param>
        void SetApplicationVolume(float volume);

        // <summary>
        //  Sets the application muted state. This method must be called before initializing the SDK.
        // </summary>
        // <param name="muted">If set to <c>true</c> muted.</param>
        void SetApplicationMuted(bool muted);
    }
}
