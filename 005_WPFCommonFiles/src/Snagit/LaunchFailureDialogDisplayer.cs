/*
 * Shows a modal error dialog when the external capture application could not be started. The
 * localized error text is formatted with a fixed product name, and the dialog is built with the
 * injected URL launcher so its support link can open. The class keeps no state beyond that
 * launcher, so each call builds and shows a new dialog.
 */
using System;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Snagit
{
    /// <summary>
    /// Shows the launch error, with the support link, when Snagit could not be started.
    /// </summary>
    public class LaunchFailureDialogDisplayer : ILaunchFailureDialogDisplayer
    {
        private readonly IUrlLauncherGate _urlLauncherGate;

        public LaunchFailureDialogDisplayer(IUrlLauncherGate urlLauncherGate)
        {
            // A null launcher fails here, at construction, instead of later when the dialog is
            // shown.
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
        }

        public void DisplaySnagitLaunchFailure()
        {
            ReusableDialog.ShowModal(new MessageBoxContent(_urlLauncherGate, string.Format(Resources.IDS_Snagit_Launch_Error, "Camtasia Snagit"), MessageBoxContentImage.Error, true, false), false);
        }
    }
}
