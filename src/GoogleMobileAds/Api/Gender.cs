namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the user's gender. Used for ad targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Represents unknown user gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Represents male user gender.
        /// </summary>
        Male,

        /// <summary>
        /// Represents female user gender.
        /// </summary>
        Female
    }
}
