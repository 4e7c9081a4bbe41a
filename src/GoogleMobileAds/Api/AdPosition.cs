namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Desired position on screen for the banner view.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>A banner view aligned to the top of the screen.</summary>
        Top,

        /// <summary>A banner view aligned to the bottom of the screen.</summary>
        Bottom,

        /// <summary>A banner view aligned to the top left of the screen.</summary>
        TopLeft,

        /// <summary>A banner view aligned to the top right of the screen.</summary>
        TopRight,

        /// <summary>A banner view aligned to the bottom left of the screen.</summary>
        BottomLeft,

        /// <summary>A banner view aligned to the bottom right of the screen.</summary>
        BottomRight
    }
}
