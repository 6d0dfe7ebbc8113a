using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.LUTs
{
    /// <summary>
    /// Colour lookup table effect: its file source and the revertable and indeterminate state of its
    /// properties.
    /// </summary>
    public interface ILUTViewModel
    {
        void UpdateFileSource(string fileName);

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties);
    }
}
