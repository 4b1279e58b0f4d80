namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The gender of the user for the purposes of ad targeting.
	/// </summary>
	public enum Gender
	{
		/// <summary>
		/// Unknown is 0, so an unset Gender field reads as Unknown.
		/// </summary>
		Unknown,
		Male,
		Female
	}

}
