using System;

namespace InteropDependencies.AudiateIntegration
{
    /// <summary>
    /// Raised when the engine needs the linked media flattened. The handler reads the project JSON and
    /// sets the path of the file it produced.
    /// </summary>
    public class FlattenMediaEventArgs : EventArgs
    {
        public FlattenMediaEventArgs(string projectJSON)
        {
            ProjectJSON = projectJSON;
        }

        public string ProjectJSON { get; }

        /// <summary>
        /// Set by the handler; stays null when flattening failed.
        /// </summary>
        public string FlattenMediaResult { get; set; }
    }
}
