/*
 * Subscribes to the editor interop's ShowDialog event when constructed and answers two kinds of
 * dialog request with modal message boxes owned by the application's main window. The answer is
 * written back into the event args' DialogResult, which is how the raiser learns the outcome. For
 * the caption import prompt, a ticked "don't show again" checkbox also stores the user's choice as
 * a native config value.
 */
using System;
using System.Windows;
using InteropDependencies;
using InteropDependencies.Dialog;
using InteropDependencies.Registry;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCommonFiles.Dialog;

public class NativeDialogDisplayer
{
  private readonly IEditorInterop _editorInterop;
  private readonly IReusableDialogWrapper _dialogWrapper;

  public NativeDialogDisplayer(IEditorInterop editorInterop, IReusableDialogWrapper dialogWrapper)
  {
    _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
    _dialogWrapper = dialogWrapper ?? throw new ArgumentNullException(nameof(dialogWrapper));

    // The handler is attached here once, so requests are answered from construction onward with no
    // further setup call.
    _editorInterop.ShowDialog += ShowNativeDialog;
  }

  private void ShowNativeDialog(object sender, DialogEventArgs e)
  {
    switch (e.DialogType)
    {
      case DialogType.ImportCaptionFromRecording:
        e.DialogResult = ShowImportCaptionFromRecordingDialog();
        break;
      case DialogType.CannotUpgradeCamtasiaRecording:
        e.DialogResult = ShowCannotUpgradeDialog();
        break;
      // Any other dialog type leaves e.DialogResult as the raiser set it.
      default:
        break;
    }
  }

  private bool ShowCannotUpgradeDialog()
  {
    var cannotUpgradeDlgContent = new MessageBoxContent(
      string.Format(Resources.IDS_CannotUpgradeProject_MsgBody, "Camtasia Editor"),
      MessageBoxContentImage.Information);

    _dialogWrapper.ShowModal(cannotUpgradeDlgContent, Application.Current.MainWindow);

    // ShowModal's result is discarded; this is an information message, so the request is always
    // reported as handled with true.
    return true;
  }

  private bool ShowImportCaptionFromRecordingDialog()
  {
    var dialogContent = new MessageBoxContent(
      Resources.IDS_ImportCaptionFromRecording_Title,
      Resources.IDS_ImportCaptionFromRecording_Body,
      Resources.IDS_Yes,
      Resources.IDS_No,
      MessageBoxContentImage.Information);

    dialogContent.ViewModel.ShowCheckbox = true;
    dialogContent.ViewModel.CheckboxText = Resources.IDS_DontShowAgain;

    var userAgreed = _dialogWrapper.ShowModal(dialogContent, Application.Current.MainWindow);

    // The answer is saved only when the checkbox is ticked: Yes maps to ImportAlways and No to
    // ImportNever, stored as the enum's int value.
    if (dialogContent.ViewModel.CheckBoxChecked)
    {
      var importType = userAgreed ? PowerPointSlideNotesImportType.ImportAlways : PowerPointSlideNotesImportType.ImportNever;
      _editorInterop.SetNativeConfigIntValue(NativeConfigType.PowerPointSlideNotesImport, (int)importType);
    }

    return userAgreed;
  }
}
