/*
 * Sets up a three-button library upgrade dialog offering now, later and never, with no help or
 * window close button, and maps the clicked button to a choice.
 */
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public class Migrate30LibraryPromptViewModel : ReusableDialogViewModel
    {
        public Migrate30LibraryPromptViewModel()
        {
            PrimaryButtonText = Resources.IDS_Upgrade_Now;
            SecondaryButtonText = Resources.IDS_Upgrade_Later;
            ThirdButtonText = Resources.IDS_Never_Upgrade;
            HeaderText = Resources.IDS_Camtasia_Library;

            ShowThirdActionButton = true;
            ShowHelpButton = false;
            ShowWindowCloseButton = false;
        }

        /// <summary>
        /// Any button other than primary or secondary, including no click at all, maps to
        /// UpgradeNever.
        /// </summary>
        public UpgradeLibraryChoice Choice
        {
            get
            {
                if (ButtonClicked == WPFSharedFiles.Dialogs.ReusableDialogButtonType.PrimaryButton)
                {
                    return UpgradeLibraryChoice.UpgradeNow;
                }

                if (ButtonClicked == WPFSharedFiles.Dialogs.ReusableDialogButtonType.SecondaryButton)
                {
                    return UpgradeLibraryChoice.UpgradeLater;
                }
                return UpgradeLibraryChoice.UpgradeNever;
            }
        }
    }
}
