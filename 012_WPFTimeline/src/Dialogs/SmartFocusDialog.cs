/*
 * Shows a modal command dialog with two options and returns the option the user picked as a
 * SmartFocusOption, or Cancel when the dialog is dismissed.
 */
using InteropDependencies.Animations;
using System.Collections.Generic;
using System.Windows;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.ViewModel;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFTimeline.Dialogs
{
    public static class SmartFocusDialog
    {
		public static SmartFocusOption ShowDialog()
		{
			var prompt = new CommandDialog(Resources.IDS_Smart_Focus_Title, Resources.IDS_SmartFocus_Caption, Resources.IDS_SmartFocus_Instruction,
				new List<CommandOption>()
				{
					new CommandOption(){Caption = Resources.IDS_SmartFocus_Merge, Instruction = Resources.IDS_SmartFocus_KeepExisting, Enabled = true, Data = SmartFocusOption.Merge},
					new CommandOption(){Caption = Resources.IDS_SmartFocus_Remove_All, Instruction = Resources.IDS_SmartFocus_Remove_Existing, Enabled = true, Data = SmartFocusOption.ReplaceAll},
				});

			// A false result from ShowModal becomes Cancel.
			if (!ReusableDialog.ShowModal(prompt, false))
				return SmartFocusOption.Cancel;
			// Each option's Data holds its SmartFocusOption, so casting the selected data gives
			// the choice directly.
			return (SmartFocusOption)prompt.SelectedCommandData;
		}
    }
}
