/*
 * Takes DynamicProperty lists in two ways: UpdateProperties refreshes the group, and
 * AddMissingProperties adds the properties it lacks.
 */
using System.Collections.Generic;
using InteropDependencies.Model;

namespace WPFPropertiesPanel.DynamicCaption
{
    public interface IDynamicPropertyGroup
    {
        void UpdateProperties(List<DynamicProperty> dynamicProperties);
        void AddMissingProperties(List<DynamicProperty> dynamicProperties);
    }
}
