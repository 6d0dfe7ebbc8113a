/*
 * Contract returning, for each PropertyCategory, a PropertySetter and a separate setter used to
 * revert it.
 */
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.Interfaces
{
    public interface IGetPropertySetter
    {
        PropertySetter GetPropertySetter(PropertyCategory propertyCategory);
        PropertySetter GetRevertPropertySetter(PropertyCategory propertyCategory);
    }
}
