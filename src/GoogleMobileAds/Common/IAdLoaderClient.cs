using System;

namespace GoogleMobileAds.Common {
  /// <summary>
  /// Defines delegates that are invoked when an ad event occurs.
  /// </summary>
  public interface IAdLoaderClient {
    /// <summary>
    /// This delegate is invoked when an ad is loaded.
    /// </summary>
    event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs>
        OnCustomNativeTemplateAdLoaded;

    /// <summary>
    /// This delegate is invoked when an ad request failed.
    /// </summary>
    event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

    /// <summary>
    /// Kicks off showing the ad.
    /// </summary>
    void LoadAd(GoogleMobileAds.Api.AdRequest request);
  }
}
