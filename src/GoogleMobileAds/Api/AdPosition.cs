namespace GoogleMobileAds.Api {
  /// <summary>
  /// Represents the locations of publisher-defined AdView's. AdViews created with
  /// AdPositions of Google Smart Banner sizes assume positions that are similar to those
  /// of AdViews created with AdSizes of Google Smart Banners.
  /// </summary>
  public enum AdPosition {
    Top,
    Bottom,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    Center
  }
}
