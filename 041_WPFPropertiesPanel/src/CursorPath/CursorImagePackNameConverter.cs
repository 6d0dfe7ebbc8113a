/*
 * A one-way multi-binding converter that turns a cursor package id into the pack name shown to the
 * user. Four fixed ids map to localised resource strings. Any other id is looked up in a
 * dictionary of package id to display name, which is passed as the second binding value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace WPFPropertiesPanel.CursorPath
{
    using PackageId = String;
    using CursorPackDisplayName = String;

    public class CursorImagePackNameConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects at least two values. A first value that is not a string gives an empty name.
            if (values[0] is not PackageId packageId)
                return string.Empty;

            // A second value that is not the expected dictionary type, such as null, also gives an
            // empty name.
            if (values[1] is not Dictionary<PackageId, CursorPackDisplayName> cursorPackDisplayNameMapping)
                return string.Empty;

            if (string.IsNullOrEmpty(packageId))
                return string.Empty;

            // Fixed id of the recorded cursor package, which is compared by exact string match.
            const string RecordedPackageId = "2b7b6af1-7a1f-11e2-83d0-0017f200be7f";
            // For recorded package, we use a pre-set pack name
            var RecordedCursorPackDisplayName = WPFElementsRes.Properties.Resources.IDS_Cursor_Image_Type_Recorded;
            var WindowsCursorPackDisplayName = WPFElementsRes.Properties.Resources.IDS_Cursor_Image_Type_Windows;
            var MacCursorPackDisplayName = WPFElementsRes.Properties.Resources.IDS_Cursor_Image_Type_Mac;
            var CustomCursorPackDisplayName = WPFElementsRes.Properties.Resources.IDS_Cursor_Image_Type_Custom;

            // An id outside the four fixed ones must be a key of the mapping; otherwise the
            // indexer throws KeyNotFoundException.
            var displayPackName = packageId switch
            {
                RecordedPackageId => RecordedCursorPackDisplayName,
                "Windows" => WindowsCursorPackDisplayName,
                "Mac" => MacCursorPackDisplayName,
                "Custom" => CustomCursorPackDisplayName,
                _ => cursorPackDisplayNameMapping[packageId]
            };

            return displayPackName;
        }

        /// <summary>
        /// Conversion is one-way only.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
