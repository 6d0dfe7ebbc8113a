/*
 * Configures the caption sync tip dialog with Continue and Cancel buttons and a don't-show-again
 * checkbox, but no help button. It also supplies full paths to three step images. The image paths
 * are rebuilt on each get from folders reported by the program-info gate.
 */
using System.IO;
using InteropDependencies.ApplicationInfo;
using NeverTranslateNS;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.ViewModel;

public class SyncCaptionsTipDialogViewModel : ReusableDialogViewModel
{
    private readonly IProgramInfoGate _programInfo;

    public SyncCaptionsTipDialogViewModel(IProgramInfoGate programInfo)
    {
        _programInfo = programInfo;

        HeaderText = Resources.IDS_Caption_Sync_Tip_Header;
        ShowPrimaryActionButton = true;
        ShowSecondaryActionButton = true;
        PrimaryButtonText = Resources.IDS_Continue;
        SecondaryButtonText = Resources.IDS_Cancel;
        // The help button is turned off here, so this class has no ShowHelp override.
        ShowHelpButton = false;
        ShowCheckbox = true;
        CheckboxText = Resources.IDS_DontShowAgain;
    }

    public string Step1Path
    {
        // Step 1 is looked up in the common captions images folder, while steps 2 and 3 use the
        // other captions images folder.
        get => Path.Combine(_programInfo.GetMediaFolderForCaptionsCommonImages(), NeverTranslateClass.NeverTranslate("sync.caption.training.step.1.png"));
    }

    public string Step2Path
    {
        // Path.Combine joins the folder and file name each time the property is read, so the
        // result follows whatever folder the gate returns at that moment.
        get => Path.Combine(_programInfo.GetMediaFolderForCaptionsImages(), NeverTranslateClass.NeverTranslate("sync.caption.training.step.2.png"));
    }

    public string Step3Path
    {
        get => Path.Combine(_programInfo.GetMediaFolderForCaptionsImages(), NeverTranslateClass.NeverTranslate("sync.caption.training.step.3.png"));
    }
}
