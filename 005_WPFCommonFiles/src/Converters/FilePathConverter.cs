/*
 * Builds the text shown for a media item from a multi-binding of a base file name, MediaTypes
 * flags, a StreamTag and an optional fourth value telling whether callouts are supported.
 * File-based types get a localized stream tag appended in parentheses. Callouts get a localized
 * unsupported note when the support value is false, and every other type returns the name
 * unchanged.
 */
using InteropDependencies.Media;
using WPFCommonFiles.DataTypes;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using MediaTypes = InteropDependencies.Media.MediaTypes;

namespace WPFCommonFiles.Converters
{
	public class FilePathConverter : IMultiValueConverter
	{
		private static MediaTypes FileNameTypes()
		{
			return MediaTypes.Screen | MediaTypes.Image | MediaTypes.Video | MediaTypes.Audio;
		}

		private static bool IsFileNameType(MediaTypes mediaType)
		{
			// Any overlap counts, so a type that also carries other flags still gets the suffix.
			var combination = mediaType & FileNameTypes();
			return combination != 0;
		}

		private static bool IsCalloutType(MediaTypes mediaType)
		{
			return (mediaType & MediaTypes.Callout) == MediaTypes.Callout;
		}

		private static string TagStr(StreamTag tag)
		{
			switch (tag)
			{
				case StreamTag.Screen:
					return WPFElementsRes.Properties.Resources.IDS_StreamTag_Screen;
				case StreamTag.Camera:
					return WPFElementsRes.Properties.Resources.IDS_StreamTag_Camera;
				case StreamTag.SystemAudio:
					return WPFElementsRes.Properties.Resources.IDS_StreamTag_SystemAudio;
				case StreamTag.Microphone:
					return WPFElementsRes.Properties.Resources.IDS_StreamTag_Microphone;
				default:
					return string.Empty;
			}
		}

		private static string TagSuffix(StreamTag tag)
		{
			var tagStr = TagStr(tag);
			// Tags without a localized name get no suffix, which avoids an empty pair of
			// parentheses.
			if (string.IsNullOrEmpty(tagStr))
			{
				return string.Empty;
			}

			return string.Format(NeverTranslateNS.NeverTranslateClass.NeverTranslate(" ({0})"), tagStr);
		}

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// Unresolved bindings supply UnsetValue, which the casts below would reject, so the
			// converter shows an empty string until all inputs arrive.
			var hasUnsetValue = values.Any(value => value == DependencyProperty.UnsetValue);
			if (hasUnsetValue)
            {
				return string.Empty;
			}

			var baseFilename = (string)values[0];
			var type = (MediaTypes)values[1];
			var streamTag = (StreamTag)values[2];
			var caloutHasSupportInRenderingSite = true;
			if (values.Length > 3)
			{
				// When the text does not parse, TryParse sets the flag to false, so the
				// unsupported note is appended.
				bool.TryParse(values[3].ToString(), out caloutHasSupportInRenderingSite);
			}

			// This test runs before the callout test, so a type carrying both a file-name flag and
			// Callout takes this branch.
			if (IsFileNameType(type))
            {
				return baseFilename + TagSuffix(streamTag);
			}
            
			if(IsCalloutType(type))
            {
				if (!caloutHasSupportInRenderingSite)
                {
					baseFilename += NeverTranslateNS.NeverTranslateClass.NeverTranslate(" ") + WPFElementsRes.Properties.Resources.IDS_Annotation_Unsupported;
				}

				return baseFilename;
			}

			return baseFilename;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
