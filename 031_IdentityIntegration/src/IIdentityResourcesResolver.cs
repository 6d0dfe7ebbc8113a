/*
 * Contract supplying the body texts for the welcome, signed-in welcome and expired-subscription
 * content.
 */
namespace IdentityIntegration
{
	public interface IIdentityResourcesResolver
	{
		string WelcomeContentBodyText { get; }
		string SignedInWelcomeContentBodyText { get; }
		string SubscriptionExpiredContentBodyText { get; }
	}
}
