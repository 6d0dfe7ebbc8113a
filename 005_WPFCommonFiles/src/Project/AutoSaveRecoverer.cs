/*
 * Handles recovery of an unsaved project that was auto-saved, at application startup.
 * CheckForRecoverableAutoSave must be called first: reading HasRecoverableAutoSave before then
 * throws, and so does HandleAutoSaveProject. If a recoverable save exists, HandleAutoSaveProject
 * reopens it without asking when ShouldOpenAutoSavedProject is set. Otherwise it shows a modal
 * Open/Discard prompt. Recovering and discarding both clear the cached flag, so any later call
 * returns false.
 */
using System;
using System.IO;
using InteropDependencies;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCommonFiles.Project
{
    public class AutoSaveRecoverer : IAutoSaveRecoverer
    {
        private bool _hasRecoverableAutoSave;
        private readonly IEditorInterop _editorInterop;
        private readonly IProjectLoader _projectLoader;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        /// <summary>
        /// Guards HasRecoverableAutoSave, so an unchecked default of false is never mistaken for
        /// "nothing to recover".
        /// </summary>
        private bool _checkedForRecoverableAutoSave;

        public AutoSaveRecoverer(IEditorInterop editorInterop, IProjectLoader projectLoader, IReusableDialogWrapper reusableDialogWrapper)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _projectLoader = projectLoader ?? throw new ArgumentNullException(nameof(projectLoader));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper)); ;
        }

        public bool ShouldOpenAutoSavedProject { get; set; }

        public bool HasRecoverableAutoSave
        {
            get
            {
                if (!_checkedForRecoverableAutoSave)
                {
                    throw new InvalidOperationException(NeverTranslate("CheckForRecoverableAutoSave should be called on startup before getting this property"));
                }

                return _hasRecoverableAutoSave;
            }
        }

        public void CheckForRecoverableAutoSave()
        {
            _hasRecoverableAutoSave = _editorInterop.HasRecoveredAutoSavedProject();
            _checkedForRecoverableAutoSave = true;
        }

        public void DiscardAutoSavedProject()
        {
            _editorInterop.ClearUnsavedProjectAutoSave();
            // Clearing the flag makes HasRecoverableAutoSave false, which turns off the view
            // model's decision commands.
            _hasRecoverableAutoSave = false;
        }

        public bool HandleAutoSaveProject()
        {
            if (HasRecoverableAutoSave)
            {
                if (ShouldOpenAutoSavedProject)
                {
                    RecoverAutoSavedProject();
                    return true;
                }

                // Inserts the application name into the localized recovery prompt.
                string reopenTCAPReminder = string.Format(Resources.IDS_Recover_AutoSave_Project, "Camtasia");

                // A true result counts as choosing Open; false discards the auto-save.
                bool openUnsavedTCAP = _reusableDialogWrapper.ShowModal("Examplesoft Camtasia", reopenTCAPReminder, Resources.IDS_Open, Resources.IDS_Discard, MessageBoxContentImage.Information);
                if (openUnsavedTCAP)
                {
                    RecoverAutoSavedProject();
                    return true;
                }
                else
                {
                    DiscardAutoSavedProject();
                }
                // Returns false after a discard, so the caller goes on without a recovered
                // project.
                return false;

            }
            return false;
        }

        private void RecoverAutoSavedProject()
        {
            // The flag is cleared before opening, so the save cannot be offered a second time.
            _hasRecoverableAutoSave = false;

            string tccpPath = _editorInterop.RecoverUnsavedProjectPathFromAutoSave();

            // The editor is marked as recovering only while OpenProject runs, and the flag is
            // reset straight after.
            _editorInterop.SetIsProjectRecovering(true);

            _projectLoader.OpenProject(tccpPath, Path.GetFileNameWithoutExtension(tccpPath));


            _editorInterop.SetIsProjectRecovering(false);
        }
    }
}
