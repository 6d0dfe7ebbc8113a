/*
 * Shows three error dialogs on request: a startup-failure message box, a modal warning for a
 * failed asset rename built from resource strings, and a fatal-error dialog handed to the native
 * displayer. That displayer is set only by the second constructor, so FatalExceptionError needs an
 * instance built with it.
 */
using System.Windows;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using static WPFElementsRes.Properties.Resources;
using static WPFSharedFiles.Dialogs.ReusableDialog;
using static System.Windows.MessageBox;

namespace WPFCamtasia.ManualDebugErrorInvoker
{
    public class ManualDialogErrorInvoker
    {
        public ManualDialogErrorInvoker()
        {
        }

        public ManualDialogErrorInvoker( InteropDependencies.INativeErrorMessageDisplayerManaged nativeErrorMessageDisplayer )
        {
            _nativeDialog = nativeErrorMessageDisplayer;
        }

        public void StartupFailedError()
        {
            // Show is MessageBox.Show through the static import.
            Show( string.Format(IDS_Startup_Failed, "Camtasia Editor"), "Camtasia Editor", MessageBoxButton.OK, MessageBoxImage.Error );
        }

        public void RenameAssetError()
        {
            ShowModal( new MessageBoxContent(
                        string.Format( IDS_Camtasia_Library, "Camtasia" ),
                        IDS_Rename_Asset_Error, MessageBoxContentImage.Warning ), false );
        }

        public void FatalExceptionError()
        {
            _nativeDialog.DisplayDialog();
        }

        private readonly InteropDependencies.INativeErrorMessageDisplayerManaged _nativeDialog;
    }
}
