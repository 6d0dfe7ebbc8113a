/*
 * Declares what a rounded corners panel exposes: one double radius shared by all corners, and four
 * flags choosing which corners are rounded. Revertable state comes from a set of property types.
 */
namespace WPFPropertiesPanel.VisualEffects
{
    using System.Collections.Generic;

    using InteropDependencies.PropertiesPanel;

    using WPFPropertiesPanel.Effects;

    public interface IRoundedCornersViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        /// <summary>
        /// A single radius serves every corner; the four flags below only switch each corner on or
        /// off.
        /// </summary>
        double CornerRoundingRadius { get; set; }

        bool CornerRoundingTopLeft { get; set; }

        bool CornerRoundingTopRight { get; set; }

        bool CornerRoundingBottomLeft { get; set; }

        bool CornerRoundingBottomRight { get; set; }

        void UpdateRoundedCornersRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
