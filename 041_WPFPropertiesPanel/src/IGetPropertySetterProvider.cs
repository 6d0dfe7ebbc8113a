/*
 * Contract for obtaining a PropertySetter for edits, optionally chosen by category with Unknown as
 * the default, or one for reverts.
 */
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel;

public interface IGetPropertySetterProvider
{
    PropertySetter GetPropertySetter(PropertyCategory propertyCategory = PropertyCategory.Unknown);
    PropertySetter GetRevertPropertySetter();

}
