/*
 * Chooses the WPF data template that displays an effect, based on the effect's model name string.
 * WPF calls SelectTemplate for each bound item, and it returns whichever template property matches
 * the name. Eighteen known names map to the cursor, left-click and right-click templates, and any
 * other name gets a single fallback template.
 */
using InteropDependencies.Effects;
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.CustomControls
{
    public class CursorEffectTemplateSelector : DataTemplateSelector
    {
        // Setting these up as DataTemplate properties allows us to assign them in XAML explicitly.
        public DataTemplate CursorHighlightTemplate { get; set; }
        public DataTemplate CursorSpotlightTemplate { get; set; }
        public DataTemplate CursorMagnifyTemplate { get; set; }
        public DataTemplate CursorSmoothingTemplate { get; set; }
        public DataTemplate CursorColorTemplate { get; set; }
        public DataTemplate CursorShadowTemplate { get; set; }

        /// <summary>
        /// Selection only reads these properties, so a name whose property was never assigned
        /// returns null.
        /// </summary>
        public DataTemplate LeftClickRingsTemplate { get; set; }
        public DataTemplate LeftClickRippleTemplate { get; set; }
        public DataTemplate LeftClickWarpTemplate { get; set; }
        public DataTemplate LeftClickScopeTemplate { get; set; }
        public DataTemplate LeftClickTargetTemplate { get; set; }
        public DataTemplate LeftClickSoundTemplate { get; set; }

        public DataTemplate RightClickRingsTemplate { get; set; }
        public DataTemplate RightClickRippleTemplate { get; set; }
        public DataTemplate RightClickWarpTemplate { get; set; }
        public DataTemplate RightClickScopeTemplate { get; set; }
        public DataTemplate RightClickTargetTemplate { get; set; }
        public DataTemplate RightClickSoundTemplate { get; set; }

        /// <summary>
        /// Returned for every effect whose model name matches none of the eighteen cases, including
        /// a null name.
        /// </summary>
        public DataTemplate NonCursorTemplate { get; set; }

        /// <summary>
        /// This function assigns each Template property set for this control based on the string name of the effect
        /// we are assigning it to in the key (ie. string name of the effect CursorHilight) 
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Get the effect model name from the effect
            var effectItem = (EffectDef)item;

            // The item must be an EffectDef or the cast above throws, and a null item fails when
            // ModelName is read. Matching is exact and case-sensitive, so "cursorspotlight" falls
            // through to NonCursorTemplate.
            switch (effectItem.ModelName)
            {
                // The key is spelled "CursorHilight", so an effect whose model name is
                // "CursorHighlight" does not match here and gets NonCursorTemplate instead.
                case "CursorHilight":
                    return CursorHighlightTemplate;
                case "CursorSpotlight":
                    return CursorSpotlightTemplate;
                case "CursorMagnify":
                    return CursorMagnifyTemplate;
                case "CursorSmoothing":
                    return CursorSmoothingTemplate;
                case "CursorColor":
                    return CursorColorTemplate;
                case "CursorShadow":
                    return CursorShadowTemplate;
                case "LeftClickRings":
                    return LeftClickRingsTemplate;
                case "LeftClickRipple":
                    return LeftClickRippleTemplate;
                case "LeftClickWarp":
                    return LeftClickWarpTemplate;
                case "LeftClickScope":
                    return LeftClickScopeTemplate;
                case "LeftClickTarget":
                    return LeftClickTargetTemplate;
                case "LeftClickSound":
                    return LeftClickSoundTemplate;
                case "RightClickRings":
                    return RightClickRingsTemplate;
                case "RightClickRipple":
                    return RightClickRippleTemplate;
                case "RightClickWarp":
                    return RightClickWarpTemplate;
                case "RightClickScope":
                    return RightClickScopeTemplate;
                case "RightClickTarget":
                    return RightClickTargetTemplate;
                case "RightClickSound":
                    return RightClickSoundTemplate;
                // A new effect type needs both a case here and a template property, or it silently
                // shows the fallback template.
                default:
                    return NonCursorTemplate;
            }
        }
    }
}
