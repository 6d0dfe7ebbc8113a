/*
 * Shows the transcription disclosure dialog when the timeline raises its request event. It then
 * writes the user's answer to native config and turns off the setting that asks for the dialog.
 */
using System;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registry;
using InteropDependencies.Timeline;
using ITimeline = WPFCommonFiles.Interfaces.ITimeline;
using WPFCommonFiles.DynamicCaption;
using WPFSharedFiles.Dialogs;

namespace WPFTimeline.DynamicCaption;

public class WhisperDisclosureDialogDisplayer
{
    IEditorInterop _interopManager;
    IUrlLauncherGate _urlLauncherGate;

    public WhisperDisclosureDialogDisplayer(IEditorInterop interopManager, ITimeline timeline, IUrlLauncherGate urlLauncherGate)
    {
        _interopManager = interopManager ?? throw new ArgumentNullException(nameof(interopManager));
        _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
        // The timeline is used only for this subscription; it is neither null-checked nor kept.
        timeline.ShowWhisperDisclosureDlg += ShowWhisperDisclosureDlgHandler;
    }

    private void ShowWhisperDisclosureDlgHandler(object? sender, EventArgs e)
    {
        // Show the whisper disclosure dialog
        var content = new AllowWhisperDialogContent(_urlLauncherGate);
        // The modal result is stored directly as the allow-usage setting.
        var reusableDialog = ReusableDialog.ShowModal(content, false);

        // Store whether to allow whisper, and stop showing the dialog again
        _interopManager.SetNativeConfigBoolValue(NativeConfigType.DynamicTranscriptionAllowWhisperUsage, reusableDialog);
        // The show-dialog setting is cleared whatever answer was given.
        _interopManager.SetNativeConfigBoolValue(NativeConfigType.DynamicTranscriptionAllowWhisperDisclosureDialog, false);
    }

}
