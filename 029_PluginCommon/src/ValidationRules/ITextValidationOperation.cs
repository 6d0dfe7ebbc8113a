using System;

namespace PluginCommon.ValidationRules
{
    /// <summary>
    /// Lets a view model ask the view to run text validation again.
    /// </summary>
    public interface ITextValidationOperation
    {
        // Event to update the validation for the Text.
        event EventHandler<TextValidationEventArgs> RequestUpdateTextValidation;
    }
}
