/*
 * Lists the property types that hold border colors, and builds a new list on every read, so
 * callers never share one instance.
 */
namespace WPFPropertiesPanel.ViewModel.Annotations
{
	using System.Collections.Generic;

	using InteropDependencies.PropertiesPanel;

	public static class AnnotationComponentData
	{
		public static IEnumerable<PropertyType> BorderColorProperties => new List<PropertyType>()
		{
			PropertyType.BorderColor,
			PropertyType.DataValidationErrorBorderColor,
			PropertyType.ComboBoxBorderColor
		};
	}
}
