namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// An AdFailedToLoadEventArgs fires when an ad request fails.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error message of the event.
        /// </summary>
        public string Message { get; set; }
    }
}
