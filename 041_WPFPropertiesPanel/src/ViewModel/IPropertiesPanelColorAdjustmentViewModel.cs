/*
 * Sets out what the color adjustment view model must provide: brightness, contrast and saturation
 * values, and two visibility flags. It also has a state refresh, an ease-in/out update, and a
 * method that takes a dictionary of default values keyed by property type.
 */
using System.Collections.Generic;

using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.ViewModel
{
	public interface IPropertiesPanelColorAdjustmentViewModel
	{
		double ColorAdjustmentBrightness { get; set; }
		double ColorAdjustmentContrast { get; set; }
		double ColorAdjustmentSaturation { get; set; }

		bool ShowColorAdjustmentProperties { get; }

		bool ColorAdjustmentOnSelectedMedia { get; }

		void UpdateColorAdjustmentState();

		void UpdateColorAdjustmentEaseInOutProperties(WPFCommonFiles.EaseInOutEventArgs args);

		void GetDefaultColorAdjustmentValues(Dictionary<PropertyType, double> defaultValues);
	}
}
