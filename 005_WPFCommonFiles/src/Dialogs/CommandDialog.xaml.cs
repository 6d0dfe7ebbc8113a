/*
 * Dialog body that builds its command-choice view model from header, caption, instruction texts
 * and options, and exposes the chosen command's data.
 */
using System.Collections.Generic;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Dialogs;

public partial class CommandDialog : ReusableDialogContent
{
    public CommandDialog(string headerText, string captionText, string instructionText, IEnumerable<CommandOption> options)
    {
        InitializeComponent();

        DataContext = new CommandDialogViewModel(headerText, captionText, instructionText, options);
    }

    /// <summary>
    /// Returns null when ViewModel is not a CommandDialogViewModel.
    /// </summary>
    public object SelectedCommandData => (ViewModel as CommandDialogViewModel)?.SelectedCommandData;
}
