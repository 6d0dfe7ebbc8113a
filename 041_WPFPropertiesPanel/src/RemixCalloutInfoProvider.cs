/*
 * Holds fixed option lists for remix callout editors: shapes with text, plain shapes, stroke
 * styles and fill styles. Each list is built once in a static initializer and returned as the same
 * instance on every read, so all readers share it. The order in which each list is enumerated is
 * the order written here.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.Annotations;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel
{
    [ExcludeFromCodeCoverage]
    public static class RemixCalloutInfoProvider
    {
        /// <summary>
        /// Seven text-bearing shapes; every item passes null as its first argument and the same
        /// "remix" string as its third, varying only the converter value.
        /// </summary>
        public static IEnumerable<CalloutShapeComboBoxItem> RemixShapesWithText { get; } = 
            new List<CalloutShapeComboBoxItem>
            {
                new CalloutShapeComboBoxItem(null, CalloutConverter.RemixSpeechBubble1, "remix"),
                new CalloutShapeComboBoxItem(null, CalloutConverter.RemixSpeechBubble2, "remix"),
                new CalloutShapeComboBoxItem(null, CalloutConverter.RemixThoughtBubble1, "remix"),
                new CalloutShapeComboBoxItem(null, CalloutConverter.RemixThoughtBubble2, "remix"),
                new CalloutShapeComboBoxItem(null, CalloutConverter.RemixTextArrow1, "remix"),
                new CalloutShapeComboBoxItem(null, CalloutConverter.RemixTextArrow2, "remix"),
                new CalloutShapeComboBoxItem(null, CalloutConverter.RemixTextRectangle, "remix")
            };

        /// <summary>
        /// Five shapes without text, built the same way as RemixShapesWithText.
        /// </summary>
        public static IEnumerable<CalloutShapeComboBoxItem> RemixShapes { get; } =
           new List<CalloutShapeComboBoxItem>
           {
                new CalloutShapeComboBoxItem(null, CalloutConverter.RemixEllipse, "remix"),
                new CalloutShapeComboBoxItem(null, CalloutConverter.RemixStar, "remix"),
                new CalloutShapeComboBoxItem(null, CalloutConverter.RemixRectangle, "remix"),
                new CalloutShapeComboBoxItem(null, CalloutConverter.RemixOctagon, "remix"),
                new CalloutShapeComboBoxItem(null, CalloutConverter.RemixTriangle, "remix")
           };

        /// <summary>
        /// Stroke styles are exposed as bare enum values with no display text, unlike the fill
        /// styles below.
        /// </summary>
        public static IEnumerable<RemixCalloutStrokeStyle> AvailableRemixCalloutStrokeStyles { get; } =
            new List<RemixCalloutStrokeStyle>
            {
                RemixCalloutStrokeStyle.Solid,
                RemixCalloutStrokeStyle.Double,
                RemixCalloutStrokeStyle.Dotted,
                RemixCalloutStrokeStyle.Dashed,
                RemixCalloutStrokeStyle.ThickThinRev
            };

        /// <summary>
        /// Fill styles pair each enum value with a label read from Resources, giving the two
        /// choices their display text.
        /// </summary>
        public static IEnumerable<RemixCalloutStyleComboBoxItem> AvailableRemixCalloutFillStyles { get; } =
            new List<RemixCalloutStyleComboBoxItem>
            {
                new RemixCalloutStyleComboBoxItem { Style = RemixCalloutFillStyle.Solid, DisplayString = Resources.IDS_Solid },
                new RemixCalloutStyleComboBoxItem { Style = RemixCalloutFillStyle.Gradient, DisplayString = Resources.IDS_Gradient }
            };
    }
}
