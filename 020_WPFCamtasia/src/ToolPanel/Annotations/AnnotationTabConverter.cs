using NeverTranslateNS;
using System;
using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.ToolPanel.Annotations
{
    /// <summary>
    /// Maps annotation categories to panel tabs. Only Indeterminate has no tab.
    /// </summary>
    public static class AnnotationTabConverter
    {

        /// <summary>
        /// Converts the provided <see cref="CalloutCategory"/> to its corresponding
        /// <see cref="AnnotationTab"/>.
        /// </summary>
        /// <param name="calloutCategory">The category to convert.</param>
        /// <returns>
        /// The equivalent <see cref="AnnotationTab"/>.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Thrown when <paramref name="calloutCategory"/> is <see cref="CalloutCategory.Indeterminate"/>,
        /// which has no corresponding <see cref="AnnotationTab"/>.
        /// </exception>
        public static AnnotationTab CalloutTypeToAnnotationTab(CalloutCategory calloutCategory)
        {
            // Indeterminate is what CalloutTypeToCategory returns for unlisted types. Such types
            // cannot be given a tab, so this throws rather than casting.
            if (calloutCategory == CalloutCategory.Indeterminate)
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("Indeterminate not supported by AnnotationTab"));
            }
            else if (calloutCategory == CalloutCategory.SketchMotion) 
            {
                return AnnotationTab.SketchMotion;
            }
            else if (calloutCategory == CalloutCategory.BlurHighlight) 
            {
                return AnnotationTab.BlurHighlight;
            }

            // All other categories are cast by underlying value, so their numbering in
            // CalloutCategory and AnnotationTab must stay in step.
            return (AnnotationTab)calloutCategory;
        }
    }
}
