namespace GoogleMobileAds.Api
{
	/// <summary>
	/// A purchase that can be resolved and resolution can be recorded.
	/// </summary>
    public interface ICustomInAppPurchase
    {
		/// <summary>
		/// Gets the product identifier which is the SKU.
		/// </summary>
		string ProductId { get; }

		/// <summary>
		/// Records the resolution made by the user.
		/// </summary>
		/// <param name="resolution">The authorized resolution by the user.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
