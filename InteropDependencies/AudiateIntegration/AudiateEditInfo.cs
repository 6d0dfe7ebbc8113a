namespace InteropDependencies.AudiateIntegration
{
    /// <summary>
    /// What the engine knows about the running edit: the file the edited audio is written to.
    /// </summary>
    public class AudiateEditInfo
    {
        public AudiateEditInfo(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }
}
