/*
 * Supplies button captions for starting free, continuing free or buying after a subscription
 * expires, and free use offline.
 */
namespace UI.Interfaces
{
	public interface IButtonLabelsProvider
	{
		string StartProductFreeButtonLabel { get; }
		string SubscriptionExpiredContinueProductFreeButtonLabel { get; }
		string SubscriptionExpiredBuyButtonLabel { get; }
		string NoNetworkConnectionUseProductFreeButtonLabel { get; }
	}
}
