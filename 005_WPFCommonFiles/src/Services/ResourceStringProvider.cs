/*
 * Answers resource-string requests by name from the localized resources. It serves both direct
 * calls and RetrieveResourceString events raised by the resources gate, which it subscribes to in
 * the constructor. For an event, it writes the found string into the event arguments.
 */
using InteropDependencies.Resources;
using System;
using System.Globalization;
using System.Resources;

namespace WPFCommonFiles.Services
{
	public class ResourceStringProvider : IResourceStringProvider
	{
		private readonly IResourcesGate _resourcesGate;

		public ResourceStringProvider(IResourcesGate resourcesGate)
		{
			_resourcesGate = resourcesGate ?? throw new ArgumentNullException(nameof(resourcesGate));
			// The gate keeps a reference to this provider through the handler for as long as the
			// gate lives.
			_resourcesGate.RetrieveResourceString += OnRetrieveResourceString;
		}

		private void OnRetrieveResourceString(object sender, RetrieveResourceStringEventArgs e)
		{
			var resourceString = GetResourceString(e.ResourceIdentifier);
			e.ResourceResult = resourceString;
		}

		public string GetResourceString(string resourceName)
		{
			CultureInfo culture = WPFElementsRes.Properties.Resources.Culture;
			ResourceManager resourceManager = WPFElementsRes.Properties.Resources.ResourceManager;
			// The resource class's Culture is read on each call. When that culture is null,
			// ResourceManager falls back to the current UI culture, and an unknown name returns
			// null.
			return resourceManager.GetString(resourceName, culture);
		}
	}
}
