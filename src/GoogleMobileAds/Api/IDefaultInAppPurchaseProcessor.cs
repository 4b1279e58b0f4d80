using System;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Defines the properties and operations of a finalized purchase.
	/// </summary>
	public interface IInAppPurchaseResult
	{
		/// <summary>
		/// Gets the product identifier which is the SKU.
		/// </summary>
		string ProductId { get; }

		/// <summary>
		/// This result will not be delivered a second time when a user has successfully purchased the item. However,
		/// it will be redelivered from the queue of previous purchase items in the case a transaction has been saved,
		/// but the response from the purchase is lost in-flight.
		/// 
		/// This method informs the plugin sending out the in-app purchase messages that the in-app purchase should be
		/// considered completed so future versions of this purchase will no longer appear in the queue.
		/// </summary>
		 void FinishPurchase();
	}

	/// <summary>
	/// Delegate class defined by the developer to verify the responses from the purchase plugin and conduct the
	/// transaction for in-app purchase.
	/// </summary>
	public interface IDefaultInAppPurchaseProcessor
	{
		/// <summary>
		/// Method called when there is a completed promotional or normal in-app purchase.
		/// </summary>
		/// <param name="result">The completed in-app purchase.</param>
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

		/// <summary>
		/// Evaluates if a particular SKU is valid and should be presented to the user.
		/// </summary>
		/// <returns><c>true</c>, if the SKU is valid, <c>false</c> otherwise.</returns>
		/// <param name="sku">The Stock Keeping Unit (SKU) identifier.</param>
		bool IsValidPurchase(string sku);

		/// <summary>
		/// Gets the public key sent by Google Checkout Server.
		/// </summary>
		/// <value>The android public key.</value>
		string AndroidPublicKey { get; }
	}
}
