using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents positions on the screen that ads can be anchored to.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Screen position that specifies an ad is placed at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Screen position that specifies an ad is placed at the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Screen position that specifies an ad is placed at the top left corner of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Screen position that specifies an ad is placed at the top right corner of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Screen position that specifies an ad is placed at the bottom left corner of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Screen position that specifies an ad is placed at the bottom right corner of the screen.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// Screen position that specifies an ad is placed at the center of the screen.
        /// </summary>
        Center = 6
    }
}
