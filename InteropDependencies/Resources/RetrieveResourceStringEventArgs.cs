using System;

namespace InteropDependencies.Resources
{
    /// <summary>
    /// Raised when the engine needs a localized string: the handler looks up ResourceIdentifier and
    /// puts the text in ResourceResult (null when there is no such string).
    /// </summary>
    public class RetrieveResourceStringEventArgs : EventArgs
    {
        public RetrieveResourceStringEventArgs(string resourceIdentifier)
        {
            ResourceIdentifier = resourceIdentifier;
        }

        public string ResourceIdentifier { get; }

        public string ResourceResult { get; set; }
    }
}
