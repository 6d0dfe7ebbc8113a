using System;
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
    public class UpdateQuickPropertiesVisualContext : IUpdateQuickPropertiesVisualContext
    {
        private readonly IQuickProperties _quickPropertiesGate;

        /// <summary>
        /// A null argument throws at once, so the methods below never see a null field.
        /// </summary>
        public UpdateQuickPropertiesVisualContext(IQuickProperties quickPropertiesGate)
        {
            if (quickPropertiesGate == null)
                throw new ArgumentNullException("quickPropertiesGate");

            _quickPropertiesGate = quickPropertiesGate;
        }

        public void RemoveQuickPropertiesMedia(int index)
        {
            _quickPropertiesGate.RemoveQuickPropertiesMedia(index);
        }

        public void ReplaceQuickPropertyVisual(int index, string filepath)
        {
            // Under a different name, this calls the same ReplaceQuickPropertiesMedia as the audio
            // context; visual and audio replacement differ only in which context a feature
            // receives.
            _quickPropertiesGate.ReplaceQuickPropertiesMedia(index, filepath);
        }
    }
}
