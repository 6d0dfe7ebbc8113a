/*
 * Prism event carrying license info, published by LicenseInfoRetriever when the registration gate
 * reports a license-info change.
 */
using InteropDependencies.Registration;
using Prism.Events;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.License
{
    [ExcludeFromCodeCoverage]
    public class LicenseInfoCacheUpdatedEvent : PubSubEvent<CamtasiaLicenseInfo>
    {
    }
}
