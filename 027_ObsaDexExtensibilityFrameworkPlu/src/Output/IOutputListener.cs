namespace ObsaDex.ExtensibilityFramework.Plugins.Output
{
    /// <summary>
    /// Receives an output module's progress, in whole percents, for the file at the given index.
    /// </summary>
    public interface IOutputListener
    {
        void ReportOutputProgress(int progress, int fileIndex);
    }
}
