namespace SharedManagedTypes
{
    /// <summary>
    /// Holds the automation IDs of the editor's UI elements. HorizontalScrollHook imports it under
    /// an alias and names no ID yet, so it holds none.
    /// </summary>
    public static class UIElementsAutomationIDs
    {
    }
}
