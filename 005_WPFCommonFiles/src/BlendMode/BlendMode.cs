/*
 * Wraps one Modes value as an entry for a blend-mode list and gives it a localized display name
 * from the resource strings. The mode is fixed when the object is built. DisplayName is looked up
 * again on every read and is not cached. Each instance reports itself as an enabled entry that is
 * neither a separator nor a header.
 */
using WPFCommonControls;
using SharedManagedTypes;

namespace WPFCommonFiles.BlendMode
{
	/// <summary>
	/// A blend mode with display name.
	/// </summary>
	public class BlendMode : IBlendMode
	{
		/// <summary>
		/// Mode has only a getter, so the value passed here is the only mode this instance ever
		/// holds.
		/// </summary>
		public BlendMode(Modes mode)
		{
			this.Mode = mode;
		}

		public Modes Mode { get; }

		/// <summary>
		/// ToDisplayName runs on every get, so each read does a fresh resource lookup rather than
		/// returning a stored string.
		/// </summary>
		public string DisplayName
		{
			get { return this.ToDisplayName(); }
		}

		/// <summary>
		/// These three flags are constant, so a list consumer treats every BlendMode as an ordinary
		/// selectable entry. Separator, by contrast, returns true for IsSeparator.
		/// </summary>
		public bool IsSeparator { get { return false; } }

		public bool IsHeader { get { return false; } }

		public bool IsEnabled { get { return true; } }

		/// <summary>
		/// Maps each listed Modes value to its own resource string. For example, Modes.Multiply
		/// returns IDS_BlendMode_Multiply.
		/// </summary>
		private string ToDisplayName()
		{
			string retVal;
			switch (this.Mode)
			{
				case Modes.Normal:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Normal;
					break;
				case Modes.StencilAlpha:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_StencilAlpha;
					break;
				case Modes.SilhouetteAlpha:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_SilhouetteAlpha;
					break;
				case Modes.StencilLuma:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_StencilLuma;
					break;
				case Modes.SilhouetteLuma:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_SilhouetteLuma;
					break;
				case Modes.Dissolve:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Dissolve;
					break;
				case Modes.Darken:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Darken;
					break;
				case Modes.Multiply:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Multiply;
					break;
				case Modes.ColorBurn:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_ColorBurn;
					break;
				case Modes.LinearBurn:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_LinearBurn;
					break;
				case Modes.DarkerColor:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_DarkerColor;
					break;
				case Modes.Lighten:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Lighten;
					break;
				case Modes.Screen:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Screen;
					break;
				case Modes.ColorDodge:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_ColorDodge;
					break;
				case Modes.LinearDodge:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_LinearDodge;
					break;
				case Modes.LighterColor:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_LighterColor;
					break;
				case Modes.Overlay:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Overlay;
					break;
				case Modes.SoftLight:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_SoftLight;
					break;
				case Modes.HardLight:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_HardLight;
					break;
				case Modes.VividLight:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_VividLight;
					break;
				case Modes.LinearLight:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_LinearLight;
					break;
				case Modes.PinLight:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_PinLight;
					break;
				case Modes.HardMix:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_HardMix;
					break;
				case Modes.Difference:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Difference;
					break;
				case Modes.Exclusion:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Exclusion;
					break;
				case Modes.Subtract:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Subtract;
					break;
				case Modes.Divide:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Divide;
					break;
				case Modes.Hue:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Hue;
					break;
				case Modes.Saturation:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Saturation;
					break;
				case Modes.Color:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Color;
					break;
				case Modes.Luminosity:
					retVal = WPFElementsRes.Properties.Resources.IDS_BlendMode_Luminosity;
					break;
				// A Modes value with no case above, such as an out-of-range integer cast to Modes,
				// yields an empty string instead of throwing, so the entry shows no text.
				default:
					retVal = string.Empty;
					break;
			}

			return retVal;
		}
	}
}
