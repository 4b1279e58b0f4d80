namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Resolution types for calling RecordResolution() and their meanings.
	/// </summary>
	public enum PurchaseResolutionType
	{
		/// <summary>
		/// The developer is unable to authenticate the in-app purchase and the user did not buy it.
		/// </summary>
		Failure,

		/// <summary>
		/// The user can receive the in-app purchase and the Google Play Store deducts the in-app purchase from his account balance
		/// or charges him for the purchase. After your application grants the purchase and indicates successful fulfillment,
		/// Google Play Store deducts the in-app purchase from the buyer's account balance or charges him for the purchase.
		/// </summary>
		Success,

		/// <summary>
		/// The user does not want to complete an in-app purchase after the application started processing it. The Google Play Store
		/// will not make the purchase.
		/// </summary>
		Cancelled,

		/// <summary>
		/// The SKU is not valid either because it does not match any known SKU or it is unavailable from the current user.
		/// </summary>
		InvalidProduct,
	}
}
