/*
 * Maps five quick property types to display names taken from the localized string resources. The
 * static initializer runs once, on first use of the class, so the strings come from whatever
 * resource culture is set at that moment.
 */
using InteropDependencies.QuickProperties;
using System.Collections.Generic;

namespace WPFCommonFiles.QuickProperties
{
	public static class DefaultQuickPropertyNamesProvider
	{
		public static Dictionary<QuickPropertyType, string> DefaultNames { get; } = new Dictionary<QuickPropertyType, string>
		{
			{ QuickPropertyType.ArrowProperty, WPFElementsRes.Properties.Resources.IDS_Arrow },
			{ QuickPropertyType.AudioMediaProperty, WPFElementsRes.Properties.Resources.IDS_Media_Audio },
			{ QuickPropertyType.CalloutProperty, WPFElementsRes.Properties.Resources.IDS_Callout },
			{ QuickPropertyType.TextProperty, WPFElementsRes.Properties.Resources.IDS_Text },
			{ QuickPropertyType.VisualMediaProperty, WPFElementsRes.Properties.Resources.IDS_Theme_Label_Logo }
		};
	}
}
