using System;

namespace InteropDependencies.AudiateIntegration
{
    /// <summary>
    /// Raised when the external editor sent back an edit list; carries the result of applying it.
    /// </summary>
    public class EditListUpdatedEventArgs : EventArgs
    {
        public EditListUpdatedEventArgs(CAIResult result)
        {
            Result = result;
        }

        public CAIResult Result { get; }
    }
}
