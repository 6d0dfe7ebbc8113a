/*
 * Turns a GFInterestType value into a fixed English label for display, and supports only one-way
 * conversion. Each label is passed through NeverTranslate before it is returned. Anything that is
 * not a GFInterestType gives null rather than a label, so a bound text shows nothing. Enum values
 * that have no case of their own, including numeric values outside the named members, get the
 * general "All Interest" label. Adding a new member to GFInterestType therefore needs a new case
 * here, or it will silently show as All Interest.
 */
using System;
using InteropDependencies;

namespace WPFCamtasia.UI
{
    public class GFInterestTypeConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null, boxed integers and other enum types all fail this test and return null.
            if (!(value is GFInterestType))
            {
                return null;
            }
            GFInterestType interestType = (GFInterestType)value;
            switch (interestType)
            {
                case GFInterestType.GFI_MediaStart:
                    return NeverTranslateNS.NeverTranslateClass.NeverTranslate("Media Start Interest");
                case GFInterestType.GFI_MediaNearStart:
                    return NeverTranslateNS.NeverTranslateClass.NeverTranslate("Media Near Start Interest");
                case GFInterestType.GFI_MediaMiddle:
                    return NeverTranslateNS.NeverTranslateClass.NeverTranslate("Media Middle Interest");
                case GFInterestType.GFI_MediaNearEnd:
                    return NeverTranslateNS.NeverTranslateClass.NeverTranslate("Media Near End Interest");
                case GFInterestType.GFI_AllMedia:
                    return NeverTranslateNS.NeverTranslateClass.NeverTranslate("All Media Interest");
                case GFInterestType.GFI_Animation:
                    return NeverTranslateNS.NeverTranslateClass.NeverTranslate("Animation Interest");
                case GFInterestType.GFI_Transition:
                    return NeverTranslateNS.NeverTranslateClass.NeverTranslate("Transition Interest");
                case GFInterestType.GFI_DefaultTypes:
                    return NeverTranslateNS.NeverTranslateClass.NeverTranslate("Default Interest");
                case GFInterestType.GFI_Marker:
                    return NeverTranslateNS.NeverTranslateClass.NeverTranslate("Marker Interest");
                // Reached by any value without its own case above, so no GFInterestType value is
                // left without a label.
                default:
                    return NeverTranslateNS.NeverTranslateClass.NeverTranslate("All Interest");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
