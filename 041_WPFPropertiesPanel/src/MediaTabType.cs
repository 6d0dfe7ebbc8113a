namespace WPFPropertiesPanel
{
    // these are in the same order as the them appear on the properties panel
    public enum MediaTabType
    {
        QuickPropertiesTab,
        VisualTab,
        AudioTab,
        TextTab,
        AnnotationTab,
        CursorTab,
        BehaviorsTab,
        /// <summary>
        /// Kept last so the values 0 to 6 cast straight to tab indexes.
        /// </summary>
        Unspecified
    }
}
