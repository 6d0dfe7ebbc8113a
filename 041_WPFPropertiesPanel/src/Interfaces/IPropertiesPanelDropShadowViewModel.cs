/*
 * Sets out what the drop shadow view model must provide: a visibility flag, a color swatch flag,
 * and the angle both as a Direction choice and as a number. It also exposes color, offset, opacity
 * and blur values. Its methods refresh visibility state, apply revertable property lists and
 * ease-in/out arguments, and return the property types that make up the shadow color.
 */
using System.Collections.Generic;
using System.Windows.Media;
using WPFCommonControls;
using WPFCommonFiles;
using WPFCommonFiles.ViewModel;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.Interfaces
{
	public interface IPropertiesPanelDropShadowViewModel
	{
		bool ShowDropShadowProperties { get; }

		bool ShowDropShadowColorSwatch { get; set; }
		Direction QuickDropShadowAngle { get; set; }
		bool ShowQuickDropShadowAngle { get; set; }
		Color DropShadowColor { get; set; }
		double DropShadowOffset { get; set; }
		double DropShadowAngle { get; set; }
		double DropShadowOpacity { get; set; }
		double DropShadowBlur { get; set; }

		void UpdateDropShadowState();

		void UpdateDropShadowRevertableProperties(List<PropertyType> revertableProperties);

		void UpdateDropShadowEaseInOutProperties(EaseInOutEventArgs args);

		List<PropertyType> DropShadowColorComponents();
	}
}
