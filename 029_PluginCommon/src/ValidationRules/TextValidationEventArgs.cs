using System;

namespace PluginCommon.ValidationRules
{
    /// <summary>
    /// Raised when the validation of a text should be updated.
    /// </summary>
    public class TextValidationEventArgs : EventArgs
    {
    }
}
