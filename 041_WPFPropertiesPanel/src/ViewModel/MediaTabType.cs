/*
 * Enumerates six media tab kinds plus None.
 */
namespace WPFPropertiesPanel.ViewModel
{
    public enum MediaTabType
    {
        VisualTab,
        AudioTab,
        TextTab,
        AnnotationTab,
        CursorTab,
        BehaviorsTab,
        /// <summary>
        /// Default value is VisualTab, not None.
        /// </summary>
        None
    }
}
