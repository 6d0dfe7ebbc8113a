using System;
using System.Collections.Generic;
using WPFCommonFiles;

namespace InteropDependencies.PropertiesPanel
{
    /// <summary>
    /// What the engine hands the properties panel on each UpdateUI: the selection's basic and
    /// effect state, its property values by type, and which of them can be reverted.
    /// </summary>
    public class UpdateUIEventArgs : EventArgs
    {
        public BasicEventArgs BaseArgs { get; set; }
        public EffectSelectionArgs EffectSelectionArgs { get; set; }

        public bool MediaSelectionChanged { get; set; }
        public bool EffectSelectionChanged { get; set; }
        public bool IsEditingText { get; set; }
        public bool ShouldCollapseEffect { get; set; }

        public Dictionary<PropertyType, double> DoubleProperties { get; set; } = new Dictionary<PropertyType, double>();
        public Dictionary<PropertyType, string> StringProperties { get; set; } = new Dictionary<PropertyType, string>();
        public Dictionary<PropertyType, int> IntProperties { get; set; } = new Dictionary<PropertyType, int>();
        public List<PropertyType> RevertableProperties { get; set; } = new List<PropertyType>();
        /// <summary>
        /// Properties whose values differ across the selection.
        /// </summary>
        public List<PropertyType> IndeterminateProperties { get; set; } = new List<PropertyType>();
    }
}
