using InteropDependencies.QuickProperties;
using System.Collections.Generic;

namespace WPFCommonFiles.QuickProperties
{
	public static class DefaultQuickPropertyNamesProvider
	{
		/// <summary>
		/// Labels are read once when the class first loads, so a later culture change does not
		/// refresh them. Video media shares the logo label.
		/// </summary>
		public static Dictionary<QuickPropertyType, string> DefaultNames { get; } = new Dictionary<QuickPropertyType, string>
		{
			{ QuickPropertyType.Arrow, WPFElementsRes.Properties.Resources.IDS_Arrow },
			{ QuickPropertyType.AudioMedia, WPFElementsRes.Properties.Resources.IDS_Media_Audio },
			{ QuickPropertyType.Callout, WPFElementsRes.Properties.Resources.IDS_Callout },
			{ QuickPropertyType.Text, WPFElementsRes.Properties.Resources.IDS_Text },
			{ QuickPropertyType.VideoMedia, WPFElementsRes.Properties.Resources.IDS_Theme_Label_Logo }
		};
	}
}
