namespace GoogleMobileAds.Api
{
    // <summary>
    // The format of a native ad.
    // </summary>
    public enum NativeAdType
    {
        // Native templates are simple configurations for rendering ad assets
        // for web and MRAID ads. See also
        // https://developers.google.com/native-express/native-templates .
        CustomTemplate
    };
}
