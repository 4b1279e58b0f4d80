using System;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Enum used to represent the position of a banner on the screen.
	/// </summary>
	public enum AdPosition {
		/// <summary>
		/// Values count up from 0, so add new members at the end.
		/// </summary>
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
