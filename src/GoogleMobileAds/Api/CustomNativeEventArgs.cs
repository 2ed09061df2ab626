namespace GoogleMobileAds.Api
{
    using System;
    using UnityEngine;

    /// <summary>
    /// A CustomNativeEventArgs fires when a custom native Ad is received.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the received ad; it is null until assigned.
        /// </summary>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
