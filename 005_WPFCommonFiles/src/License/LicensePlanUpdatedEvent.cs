/*
 * Prism event carrying a license plan, republished from the registration gate by
 * LicenseInfoRetriever.
 */
using InteropDependencies.Registration;
using Prism.Events;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.License
{
    [ExcludeFromCodeCoverage]
    public class LicensePlanUpdatedEvent : PubSubEvent<LicensePlan>
    {
    }
}
