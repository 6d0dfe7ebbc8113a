namespace InteropDependencies.AudiateIntegration
{
    /// <summary>
    /// The session description the engine hands over when an editing session starts: the JSON text
    /// that is written to the session file.
    /// </summary>
    public class AudiateSessionPayload
    {
        public AudiateSessionPayload(string jsonString)
        {
            JsonString = jsonString;
        }

        public string JsonString { get; }
    }
}
