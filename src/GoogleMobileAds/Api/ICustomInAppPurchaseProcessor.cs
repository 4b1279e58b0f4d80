namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Delegated class for processing in-app purchases which will have the resolution specified later.
	/// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
		/// <summary>
		/// Called when an in-app purchase is attempted and giving this class the ability to
		/// either authorize the purchase, or deny it and indicate the delayed resolution 
		/// by calling RecordResolution()
		/// </summary>
		/// <param name="purchase">The in-app purchase attempted.</param>
		void ProcessInAppPurchase(ICustomInAppPurchase purchase);
	}
}
