namespace GoogleMobileAds.Api {

  /// <summary>
  /// Constants for native ad type.
  /// </summary>
  public enum NativeAdType {
    /// <summary>
    /// The type for custom template ads.
    /// </summary>
    CustomTemplate,
  }
}
