namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Use the Gender enum to specify the gender of the user.
    /// </summary>
    public enum Gender
    {
        /// <summary>Gender is not specified.</summary>
        Unknown,

        /// <summary>Gender is set to male.</summary>
        Male,

        /// <summary>Gender is set to female.</summary>
        Female,
    }
}
