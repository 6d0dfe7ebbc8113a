using System;
using System.Windows.Media;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Extensibility.Contexts;

namespace WPFPropertiesPanel.Extensibility.Contexts
{
    /// <summary>
    /// Contexts APIs are Extensibility Framework
    /// contexts, utilized to add functionality to features. Several
    /// features may "plug in" the same contexts. Feature methods
    /// are called by the context when appropriate.
    /// </summary>
    public class UpdateQuickPropertiesCalloutContext : IUpdateQuickPropertiesCalloutContext
    {
        private readonly IQuickProperties _quickPropertiesGate;

        /// <summary>
        /// A null quickProperties throws at once, so every later call can use the field without a
        /// null check.
        /// </summary>
        public UpdateQuickPropertiesCalloutContext(IQuickProperties quickPropertiesGate)
        {
            if (quickPropertiesGate == null)
                throw new ArgumentNullException("quickPropertiesGate");

            _quickPropertiesGate = quickPropertiesGate;
        }

        public void ChangeQuickPropertiesColor(int index, Color value)
        {
            // Index and colour are forwarded unchecked; what an index outside the current
            // quick-property items does is left to the IQuickProperties implementation.
            _quickPropertiesGate.ChangeQuickPropertiesColor(index, value);
        }

        public void ChangeQuickPropertiesShape(int index, string shape)
        {
            // The shape string is passed through as given, with no check for null or empty.
            _quickPropertiesGate.ChangeQuickPropertiesShape(index, shape);
        }
    }
}
