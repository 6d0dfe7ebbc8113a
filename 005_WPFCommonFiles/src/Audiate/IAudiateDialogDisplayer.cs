/*
 * Declares the integration's dialogs: an unlink prompt that returns a bool and can also be closed
 * from code, two error messages, and a dialog chosen by a result status.
 */
using InteropDependencies.AudiateIntegration;
using InteropDependencies.ExternalWebAccess;
using System;
using System.Windows;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Audiate
{
    public interface IAudiateDialogDisplayer
    {
        bool ShowAudiateUnlinkDialog(bool openedLinkedProject);
        void CloseAudiateUnlinkDialog();
        void ShowAudiateLaunchErrorDialog();
        void ShowExportToAudiateError();
        void ShowDialogForResult(CAIResultStatus resultAfterApplying);
    }
}
