/*
 * Resets the editor's settings by deleting its registry entry and the recorder's, after the user
 * confirms. The reset runs in order: confirm, make sure the recorder is closed, back up both
 * entries to .reg files in the application's local app-data folder, then delete both entries. Any
 * step can stop the reset; nothing is then deleted and the result is false. True means both
 * entries were deleted. In each dialog here, a true result from ShowModal is handled as the first
 * of its two buttons.
 */
using System;
using System.IO;
using EditionConstantsCS;
using InteropDependencies;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using WPFSharedFiles.Registry;

namespace WPFCamtasia.Preferenes
{
    internal class CamtasiaResetter
    {
        private const string RECORDER_REG_BACKUP = "Recorder_backup.reg";
        private const string CAMTASIA_REG_BACKUP = "Camtasia_backup.reg";
        private readonly IEditorInterop _editorInterop;
        private readonly IEditorConfig _managedConfig;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IRegistryOperator _registryOperator;

        public CamtasiaResetter(IEditorInterop editorInterop, IEditorConfig managedConfig,
            IReusableDialogWrapper reusableDialogWrapper, IRegistryOperator registryOperator)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _managedConfig = managedConfig ?? throw new ArgumentNullException(nameof(managedConfig));
            _reusableDialogWrapper = reusableDialogWrapper
                                     ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _registryOperator = registryOperator ?? throw new ArgumentNullException(nameof(registryOperator));
        }

        public bool ResetCamtasia()
        {
            if (!PromptForReset())
            {
                return false;
            }
            else if (!PromptCloseRecorder())
            {
                return false;
            }

            // A failed backup still lets the reset go ahead if the user chose Continue inside
            // BackupRegistry.
            if (BackupRegistry())
            {
                _managedConfig.DeleteRegistryEntry();
                _registryOperator.DeleteRecorderRegistryEntry();
                return true;
            }

            return false;
        }

        private bool PromptForReset()
        {
            string message = string.Format(Resources.IDS_Preferences_Advanced_Reset_Settings_Warning, "Camtasia Editor");
            // The buttons are Cancel then Reset. True means Cancel, so the result is negated to
            // mean "go ahead".
            return !_reusableDialogWrapper.ShowModal("Camtasia Editor", message, Resources.IDS_Cancel_No_Accelerator, Resources.IDS_Reset,MessageBoxContentImage.Warning);
        }

        private bool PromptCloseRecorder()
        {
            // If the recorder is not running, there is nothing to ask.
            if (!MutexRunningChecker.IsRunning(ProductSingleInstanceMutexes.WPFRECORDER_INSTANCE_MUTEX))
            {
                return true;
            }

            string message = string.Format(Resources.IDS_Preferences_Advanced_Reset_Settings_RecorderIsRunning, "Camtasia Editor Recorder");
            // True here is Cancel, which stops the reset. Retry falls through to the next check.
            if (_reusableDialogWrapper.ShowModal("Camtasia Editor", message, Resources.IDS_Cancel_No_Accelerator, Resources.IDS_Retry, MessageBoxContentImage.Warning))
            {
                return false;
            }

            // Each Retry checks the running state again. The result is true only once the recorder
            // has closed, or false on Cancel.
            return PromptCloseRecorder();
        }

        private bool BackupRegistry()
        {
            string camtasiaRegFilePath = Path.Combine(_editorInterop.GetProgramInfoGate().GetCamtasiaLocalAppDataPath(), CAMTASIA_REG_BACKUP);
            string recorderRegFilePath = Path.Combine(_editorInterop.GetProgramInfoGate().GetCamtasiaLocalAppDataPath(), RECORDER_REG_BACKUP);
            bool success;
            try
            {
                // The recorder entry is backed up only if the editor entry succeeded. An exception
                // from either backup counts as a failure.
                success = _managedConfig.BackUpRegistryEntry(camtasiaRegFilePath) && _registryOperator.BackUpRecorderRegistryEntry(recorderRegFilePath);
            }
            catch (Exception)
            {
                success = false;
            }

            if (!success)
            {
                string message = string.Format(Resources.IDS_Preferences_Advanced_Backup_Settings_Warning, "Camtasia Editor");
                // The buttons are Continue then Cancel. Cancel ends the reset; Continue goes on to
                // delete the entries without a complete backup.
                if (!_reusableDialogWrapper.ShowModal("Camtasia Editor", message, Resources.IDS_Continue, Resources.IDS_Cancel_No_Accelerator, MessageBoxContentImage.Warning))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
