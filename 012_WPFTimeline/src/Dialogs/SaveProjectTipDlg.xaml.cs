/*
 * Shows a tip dialog. Its text is the project-files resource string formatted with a fixed
 * application name, and the caller supplies the learn-more action.
 */
using System;
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;
using WPFTimeline.ViewModel;

namespace WPFTimeline.Dialogs;

public partial class SaveProjectTipDlg : ReusableDialogContent
{
    public SaveProjectTipDlg(Action learnMoreAction)
    {
        // The interpolated string wraps a single formatted value, so it yields the same text as
        // the string.Format call alone.
        var content = $"{string.Format(WPFElementsRes.Properties.Resources.IDS_Project_Files, "Camtasia")}";

        ViewModel = new SaveProjectTipDlgViewModel(content, learnMoreAction);

        InitializeComponent();
    }
}
