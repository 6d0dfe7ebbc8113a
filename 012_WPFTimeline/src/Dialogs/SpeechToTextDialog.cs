/*
 * Shows a modal command dialog that asks whether speech to text should cover the whole sequence or
 * only the selection, and returns the option chosen.
 */
using System.Collections.Generic;

using WPFCommonFiles.Dialogs;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;

using WPFElementsRes.Properties;

using InteropDependencies.SpeechToText;

namespace WPFTimeline.Dialogs
{
    public static class SpeechToTextDialog
    {
        public static SpeechToTextOption ShowDialog()
        {
            CommandDialog dialog = new CommandDialog(Resources.IDS_Speech2Text_Header,
                                                    Resources.IDS_Speech2Text_Caption,
                                                    Resources.IDS_Speech2Text_Select_Range,
                                                    new List<CommandOption>
                                                    {
                                                        new CommandOption(){ Caption = Resources.IDS_Speech2Text_Entire_Timeline, Instruction = Resources.IDS_Speech2Text_Full_Range, Enabled = true, Data = SpeechToTextOption.FullSequence },
                                                        new CommandOption(){ Caption = Resources.IDS_Speech2Text_Select, Instruction = Resources.IDS_Speech2Text_Only_Selected, Enabled = true, Data = SpeechToTextOption.Selection },
                                                    });

            // A false result from the modal dialog returns NotSelected; otherwise the chosen
            // option's Data is cast back, which works because both options above store a
            // SpeechToTextOption.
            if (!ReusableDialog.ShowModal(dialog, false))
                return SpeechToTextOption.NotSelected;
            else
                return (SpeechToTextOption)dialog.SelectedCommandData;
        }
    }
}
