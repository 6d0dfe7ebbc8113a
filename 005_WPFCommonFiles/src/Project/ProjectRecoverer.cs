/*
 * Tracks whether the editor has an auto-saved project to recover and decides what to do with it.
 * CheckForRecoveredProject must run first: it asks the editor interop once and caches the answer,
 * and HasRecoveredProject throws until then. HandleRecoveredProject then opens the recovered
 * project directly if ShouldOpenRecoveredProject was set beforehand; otherwise it asks the user
 * whether to open or delete it. Opening and deleting both clear the cached flag.
 */
using System;
using System.IO;
using InteropDependencies;
using NeverTranslateNS;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Project
{
    public class ProjectRecoverer : IProjectRecoverer
    {
        private readonly IEditorInterop _editorInterop;
        private readonly IProjectLoader _projectLoader;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private bool _hasRecoveredProject;
        private bool _hasCheckedForRecoveredProject;

        public ProjectRecoverer(IEditorInterop editorInterop, IProjectLoader projectLoader, IReusableDialogWrapper reusableDialogWrapper)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _projectLoader = projectLoader ?? throw new ArgumentNullException(nameof(projectLoader));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
        }

        /// <summary>
        /// When set before HandleRecoveredProject runs, the prompt is skipped and the project opens
        /// straight away.
        /// </summary>
        public bool ShouldOpenRecoveredProject { get; set; }

        public bool HasRecoveredProject
        {
            get
            {
                // Enforces the startup order, so the property cannot silently report false before
                // the check has run.
                if (!_hasCheckedForRecoveredProject)
                {
                    throw new InvalidOperationException(NeverTranslateClass.NeverTranslate("CheckForRecoveredProject should be called on startup before getting this property"));
                }
                return _hasRecoveredProject;
            }
        }

        public void CheckForRecoveredProject()
        {
            _hasRecoveredProject = _editorInterop.HasRecoveredAutoSavedProject();
            _hasCheckedForRecoveredProject = true;
        }

        public void DeleteRecoveredProject()
        {
            _editorInterop.ClearUnsavedProjectAutoSave();
            // The checked flag stays set, so HasRecoveredProject remains readable and now reports
            // false.
            _hasRecoveredProject = false;
        }

        /// <summary>
        /// Returns true only when the recovered project was opened; false covers both having
        /// nothing to recover and the path where the autosave is deleted.
        /// </summary>
        public bool HandleRecoveredProject()
        {
            if (HasRecoveredProject)
            {
                if (ShouldOpenRecoveredProject)
                {
                    OpenRecoveredProject();
                    return true;
                }

                // Without the flag the user is asked: a true result opens the project, and a false
                // one falls through to deleting the autosave.
                if (_reusableDialogWrapper.ShowModal("Camtasia Editor", Resources.IDS_Recover_Project, Resources.IDS_Open, Resources.IDS_Delete, MessageBoxContentImage.Information))
                {
                    OpenRecoveredProject();
                    return true;
                }

                DeleteRecoveredProject();
            }

            return false;
        }

        private void OpenRecoveredProject()
        {
            // This should happen BEFORE the project loading.
            _hasRecoveredProject = false;

            string recoveredProjectPath = _editorInterop.RecoverUnsavedProjectPathFromAutoSave();

            // The recovering flag is on only for the duration of the OpenProject call.
            _editorInterop.SetIsProjectRecovering(true);
            // The display name is the file name without its extension, so a path ending in
            // "\Draft.ext" gives "Draft".
            _projectLoader.OpenProject(recoveredProjectPath, Path.GetFileNameWithoutExtension(recoveredProjectPath));
            _editorInterop.SetIsProjectRecovering(false);
        }
    }
}
