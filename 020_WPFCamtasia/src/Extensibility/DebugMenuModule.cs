/*
 * Holds a settable feature name and a menu item list that starts empty; the list reference is
 * fixed, but its contents can change.
 */
using System;
using System.Collections.Generic;
using WPFCommonFiles.Extensibility;
using ObsaDex.ExtensibilityFramework.Camtasia;

namespace WPFCamtasia.Extensibility
{
	public class DebugMenuModule : IDebugMenuModule
	{
		public DebugMenuModule(String featureName)
		{
			FeatureName = featureName;
			MenuItems = new List<IExtensionMenuItemModule>();
		}
		public String FeatureName { get; set; }
		public List<IExtensionMenuItemModule> MenuItems { get; }
	}
}
