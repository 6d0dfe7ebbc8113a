using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ObsaDex.ExtensibilityFramework.Camtasia.AppContexts
{
  /// <summary>
  /// Provides common dialog functionality.
  /// </summary>
  public interface IDialogAppContext : IAppContext
  {
    /// <summary>
    /// Displays a dialog with a text box and the passed properties.
    /// </summary>
    /// <param name="owner">the owner of the dialog</param>
    /// <param name="headerText">the header of the dialog</param>
    /// <param name="labelForTextBox">the label for the text box</param>
    /// <param name="validationRules">the validation rules to apply to the text field</param>
    /// <param name="maxLength">the max number of characters allowed in the text field</param>
    /// <param name="initialTextBoxValue">the initial value of the text field</param>
    /// <returns>the value entered into the text field</returns>
    string ShowDialogWithTextBox(Window owner, string headerText, string labelForTextBox, IEnumerable<ValidationRule> validationRules, int maxLength, string initialTextBoxValue);

    /// <summary>
    /// Displays a confirmation dialog with the passed properties.
    /// </summary>
    /// <returns> the dialog result </returns>
    bool ShowConfirmationDialog(Window owner, string headerText, string primaryButtonContent, string secondaryButtonContent, string content);
  }
}
