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
    public class UpdateQuickPropertiesAudioContext : IUpdateQuickPropertiesAudioContext
    {
        private readonly IQuickProperties _quickPropertiesGate;

        public UpdateQuickPropertiesAudioContext(IQuickProperties quickPropertiesGate)
        {
            if (quickPropertiesGate == null)
                throw new ArgumentNullException("quickPropertiesGate");

            _quickPropertiesGate = quickPropertiesGate;
        }

        public void RemoveQuickPropertiesMedia(int index)
        {
            // Both this context and the visual context forward removal to the same
            // IQuickProperties method, so audio and visual items share one index space there.
            _quickPropertiesGate.RemoveQuickPropertiesMedia(index);
        }

        public void ReplaceQuickPropertiesMedia(int index, string filePath)
        {
            // filePath is not checked here; null, empty or missing files reach the
            // quick-properties implementation as they are.
            _quickPropertiesGate.ReplaceQuickPropertiesMedia(index, filePath);
        }
    }
}
