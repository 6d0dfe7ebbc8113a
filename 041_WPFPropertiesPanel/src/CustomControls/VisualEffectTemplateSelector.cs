/*
 * Picks the properties template that matches an effect's type. The item passed in is cast to
 * EffectType, and each of the sixteen listed types maps to its own template property. Every other
 * value falls back to NonVisualTemplate. The templates are plain settable properties, so a type
 * whose property was never set gets null back.
 */
using InteropDependencies.Effects;
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.CustomControls
{
	public class VisualEffectTemplateSelector : DataTemplateSelector
	{
		public DataTemplate DropShadowTemplate { get; set; }
		public DataTemplate RoundedCornersTemplate { get; set; }
		public DataTemplate SpotlightTemplate { get; set; }
		public DataTemplate ColorizeTemplate { get; set; }
		public DataTemplate ColorAdjustmentTemplate { get; set; }
		public DataTemplate BorderTemplate { get; set; }
		public DataTemplate ChromaKeyTemplate { get; set; }
		public DataTemplate HotspotTemplate { get; set; }
		/// <summary>
		/// Not tied to any one case; it is what the default branch returns.
		/// </summary>
		public DataTemplate NonVisualTemplate { get; set; }
		public DataTemplate DeviceFrameTemplate { get; set; }
		public DataTemplate GlowTemplate { get; set; }
		public DataTemplate ColorTintTemplate { get; set; }
		public DataTemplate MediaMatteTemplate { get; set; }
		public DataTemplate MotionBlurTemplate { get; set; }
		public DataTemplate LUTTemplate { get; set; }
		public DataTemplate OutlineEdgesTemplate { get; set; }
		public DataTemplate BlendModeTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// The item must be an EffectType; any other object, or null, makes this cast throw
			// instead of reaching the default branch.
			EffectType selectedItem = (EffectType)item;

			switch (selectedItem)
			{
				case EffectType.DropShadow:
					{
						return DropShadowTemplate;
					}
				case EffectType.Colorize:
					{
						return ColorizeTemplate;
					}
				case EffectType.ColorAdjustment:
					{
						return ColorAdjustmentTemplate;
					}
				case EffectType.Border:
					{
						return BorderTemplate;
					}
				case EffectType.ChromaKey:
					{
						return ChromaKeyTemplate;
					}
				case EffectType.Hotspot:
					{
						return HotspotTemplate;
					}
				case EffectType.DeviceFrame:
					{
						return DeviceFrameTemplate;
					}
				case EffectType.Glow:
					{
						return GlowTemplate;
					}
				case EffectType.ColorTint:
					{
						return ColorTintTemplate;
					}
				case EffectType.RoundedCorners:
					{
						return RoundedCornersTemplate;
					}
				case EffectType.Spotlight:
					{
						return SpotlightTemplate;
					}
				case EffectType.MediaMatte:
					{
						return MediaMatteTemplate;
					}
				case EffectType.MotionBlur:
					{
						return MotionBlurTemplate;
					}
				case EffectType.LUT:
					{
						return LUTTemplate;
					}
				case EffectType.OutlineEdges:
					{
						return OutlineEdgesTemplate;
					}
				case EffectType.BlendMode:
					{
						return BlendModeTemplate;
					}
				// Reached by any EffectType not named above, so a new effect type gets the
				// non-visual template until it has its own case and property.
				default:
					{
						return NonVisualTemplate;
					}
			}
		}
	}
}
