/*
 * Reads a numeric property from UpdateUIEventArgs as a three-state flag. It is false when the
 * property is absent, null when the property is indeterminate, and otherwise whether the property
 * equals checkValue. Absence is tested first, so an absent property reports false even if it is
 * listed as indeterminate.
 */
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.Helpers
{
    public static class PropertiesPanelHelper
    {
        public static bool? DoublePropertyToNullableBool(UpdateUIEventArgs args, PropertyType type, int checkValue)
        {
            if (!args.DoubleProperties.ContainsKey(type))
            {
                return false;
            }

            if (args.IndeterminateProperties.Contains(type))
            {
                return null;
            }

            return args.DoubleProperties[type] == checkValue;
        }
    }
}
