using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // <summary>
    // Custom native ad client.
    // </summary>
    public interface ICustomNativeTemplateClient
    {
        // <summary>
        // Returns the template Id.
        // </summary>
        // <returns> The template Id. </returns>
        string GetTemplateId();

        // <summary>
        // Returns the image byte array given the key.
        // </summary>
        // <returns> The image byte array. </returns>
        // <param name="key"> Key </param>
        byte[] GetImageByteArray(string key);

        // <summary>
        // Returns the available asset names.
        // </summary>
        // <returns> The available asset names. </returns>
        List<string> GetAvailableAssetNames();

        // <summary>
        // Returns the text given the key.
        // </summary>
        // <returns> The text. </returns>
        // <param name="key"> Key. </param>
        string GetText(string key);

        // <summary>
        // Perform click on the native ad for the given key.
        // </summary>
        // <param name="assetName"> Asset name. </param>
        void PerformClick(string assetName);

        // <summary>
        // Record impression.
        // </summary>
        void RecordImpression();
    }
}
