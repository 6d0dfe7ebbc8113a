namespace ObsaDex.Luma
{
    /// <summary>
    /// Each member's trailing comment states when it applies. Values are implicit, and NewProject
    /// is 0.
    /// </summary>
    public enum CAIAdaptiveDestinationProject
    {
        NewProject,                 // When experiment and no change to AMTA map. Create a new project and transfer AMTA token.
        OriginalProject,            // When experiment and change to AMTA map. Open original project, don't transfer AMTA token.
        CurrentlyOpenProject        // Launch GenAI but use currently open project. Does not create an adaptive filler.
    }
}
