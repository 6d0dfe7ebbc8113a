/*
 * Shows a dialog with one button for each given option and only a cancel button at the bottom.
 * Each option button reports back to this view model, which stores the chosen option's data and
 * sets the dialog result to true. Callers then read SelectedCommandData.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.ViewModel;

public class CommandDialogViewModel : ReusableDialogViewModel, ICommandSelectReceiver
{
    public CommandDialogViewModel(string headerText, string captionText, string instructionText,
        IEnumerable<CommandOption> options)
    {
        // Buttons keep the order of the options, and each one points back here, so a click ends in
        // CommandSelected.
        foreach (var option in options)
        {
            ButtonsList.Add(new CommandButtonViewModel()
            {
                CommandOption = option,
                CommandSelectReceiver = this
            });
        }

        this.HeaderText = headerText;
        this.Caption = captionText;
        this.Instruction = instructionText;
        this.ShowPrimaryActionButton = false;
        this.ShowSecondaryActionButton = true;
        this.SecondaryButtonText = Resources.IDS_Cancel;
        this.ShowHelpButton = false;
    }


    public ObservableCollection<CommandButtonViewModel> ButtonsList { get; } = new ObservableCollection<CommandButtonViewModel>();

    private string _caption;
    public string Caption
    {
        get => _caption;
        set
        {
            // HasCaption is re-announced only on a real change; both null and empty give false.
            if (SetProperty(ref _caption, value))
                OnPropertyChanged(nameof(HasCaption));
        }
    }

    public bool HasCaption => !string.IsNullOrEmpty(Caption);

    private string _instruction;
    public string Instruction
    {
        get => _instruction;
        set
        {
            if (SetProperty(ref _instruction, value))
                OnPropertyChanged(nameof(HasInstruction));
        }
    }

    public bool HasInstruction => !string.IsNullOrEmpty(Instruction);

    public object SelectedCommandData { get; set; }

    /// <summary>
    /// The data is stored before DialogResult is set, so it is already in place when the dialog
    /// result changes.
    /// </summary>
    public void CommandSelected(object data)
    {
        this.SelectedCommandData = data;
        DialogResult = true;
    }
}
