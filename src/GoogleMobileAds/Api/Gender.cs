namespace GoogleMobileAds.Api {
  /// <summary>
  /// Indicates an advertisement request with demographic information. The information
  /// helps the mediation ad networks provide ads. The filtering is currently available
  /// only for the AdMob network.
  /// </summary>
  public enum Gender {
    /// <summary>
    /// Gender is unknown.
    /// </summary>
    Unknown,

    /// <summary>
    /// Gender is male.
    /// </summary>
    Male,

    /// <summary>
    /// Gender is female.
    /// </summary>
    Female
  }
}
