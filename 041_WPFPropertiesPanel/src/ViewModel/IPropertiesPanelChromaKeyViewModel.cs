/*
 * Sets out what the chroma key view model must provide: a visibility flag, a color swatch flag, a
 * key color, and tolerance, softness, hue and defringe values. It also has a nullable invert flag,
 * a state refresh, the color's component property types, and a method that takes a dictionary of
 * default values keyed by property type.
 */
using System.Collections.Generic;
using System.Windows.Media;

using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.ViewModel
{
	/// <summary>
	/// Properties Panel Chroma Key View Model Interface
	/// </summary>
	public interface IPropertiesPanelChromaKeyViewModel
	{
		bool ShowChromaKeyProperties { get; }

		bool ShowChromaKeyColorSwatch { get; set; }
		Color ChromaKeyColor { get; set; }
		double ChromaKeyTolerance { get; set; }
		double ChromaKeySoftness { get; set; }
		double ChromaKeyHue { get; set; }
		double ChromaKeyDefringe { get; set; }

		void UpdateChromaKeyState();

		/// <summary>
		/// The invert flag is a nullable bool, so null is a possible third value.
		/// </summary>
		bool? ChromaKeyInvert { get; set; }

		List<PropertyType> ChromaKeyColorComponents();

		void GetDefaultChromaKeyValues(Dictionary<PropertyType, double> defaultValues);
	}
}
