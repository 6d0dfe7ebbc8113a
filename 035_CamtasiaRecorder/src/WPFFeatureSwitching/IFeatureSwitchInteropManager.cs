/*
 * Contract for registering and querying feature switches and for subscribing to change
 * notifications.
 */
using System;

namespace WPFFeatureSwitching;

public interface IFeatureSwitchInteropManager
{
	event EventHandler? FeatureSwitchesUpdated;

	void RegisterFeature(string featureName, bool enabled);

	bool IsFeatureEnabled(string featureName);
	
	void RegisterForUpdates();

	void UnregisterForUpdates();
}
