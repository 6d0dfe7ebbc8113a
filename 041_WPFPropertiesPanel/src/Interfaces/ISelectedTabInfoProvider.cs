/*
 * Declares read-only boolean flags that an implementer reports about the current selection and
 * which tabs to show; callers can only query them, since no setters are declared.
 */
namespace WPFPropertiesPanel.Interfaces
{
    public interface ISelectedTabInfoProvider
    {
        bool AnnotationSelected { get; }

        bool MediaWithQuickPropertiesSelected { get; }

        bool AudioMediaSelected { get; }

        bool HotspotOnlyCalloutSelected { get; }

        bool Multiselect { get; }

        bool ShowAnnotationTab { get; }

        bool ShowBasicCursorProperties { get; }
        
        bool ShowBehaviorsTab { get; }

        bool ShowTextTab { get; }

        bool TextOnlyCalloutSelected { get; }

        bool VisualMediaSelected { get; }
    }
}
