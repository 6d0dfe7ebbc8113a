/*
 * Turns a FeedbackActionType into its localised action label for display through a binding, and
 * converts in one direction only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using InteropDependencies.PropertiesPanel;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public class FeedbackActionTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a FeedbackActionType, null included, converts to null.
            if (!(value is FeedbackActionType))
            {
                return null;
            }
            
            switch ((FeedbackActionType)value)
            {
                // Both marker variants share one label, as do the two time variants below.
                case FeedbackActionType.JumpToMarker:
                case FeedbackActionType.JumpMarker:
                    return Resources.IDS_Quiz_Feedback_Action_JumpToMarker;
                case FeedbackActionType.JumpToTime:
                case FeedbackActionType.JumpTimeline:
                    return Resources.IDS_Quiz_Feedback_Action_JumpToTime;
                case FeedbackActionType.GoToUrl:
                    return Resources.IDS_Quiz_Feedback_Action_GoToUrl;
                // Continue and any value without its own case get the Continue label.
                case FeedbackActionType.Continue:
                default:
                    return Resources.IDS_Quiz_Feedback_Action_Continue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Turning a label back into an action type is not supported.
            throw new NotSupportedException();
        }
    }
}
