/*
 * View model for a dialog with an optional body message and an optional labelled combo box. Each
 * input setter also notifies the derived visibility flag that depends on it.
 */
using System.Collections.Generic;
using System.Linq;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Dialogs;

public class ComboBoxReusableDialogViewModel: ReusableDialogViewModel
{
    private string _bodyMessage = string.Empty;

    public string BodyMessage
    {
        get => _bodyMessage;
        set
        {
            SetProperty(ref _bodyMessage, value);
            // Raised by hand because ShouldShowBodyMessage is computed from BodyMessage and has no
            // setter of its own to notify.
            OnPropertyChanged(nameof(ShouldShowBodyMessage));
        }
    }

    public bool ShouldShowBodyMessage => !string.IsNullOrWhiteSpace(BodyMessage);

    private string _comboBoxLabelText = string.Empty;

    public string ComboBoxLabelText
    {
        get => _comboBoxLabelText;
        set
        {
            SetProperty(ref _comboBoxLabelText, value);
            OnPropertyChanged(nameof(ShouldShowComboBox));
        }
    }

    private IEnumerable<IReusableContentComboBoxOption> _comboBoxOptions;
    public IEnumerable<IReusableContentComboBoxOption> ComboBoxOptions
    {
        get => _comboBoxOptions;
        set
        {
            SetProperty(ref _comboBoxOptions, value);
            OnPropertyChanged(nameof(ShouldShowComboBox));
        }
    }

    /// <summary>
    /// True only with a non-blank label and at least one option; both the label and options setters
    /// re-raise it.
    /// </summary>
    public bool ShouldShowComboBox => !string.IsNullOrWhiteSpace(ComboBoxLabelText) && ComboBoxOptions.Any();

    private string _comboBoxSelectedValue;
    public string ComboBoxSelectedValue
    {
        get => _comboBoxSelectedValue;
        set => SetProperty(ref _comboBoxSelectedValue, value);
    }
}
