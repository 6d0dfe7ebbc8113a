/*
 * Decides when cursor path editing may start or stop and drives it through an IPathEditGate, which
 * reports on the current selection and performs the edits. Editing is coordinated when exactly one
 * cursor-path-editable medium or a cursor path effect is selected. It may start only while no
 * selected medium is already being edited. Before editing starts, a modal combo box dialog owned
 * by the main window may ask how to simplify the path, and cancelling stops the start.
 * CursorPathSimplificationComboBoxOption pairs each simplification type with its localized name,
 * and the dialog's answer is mapped back by matching those names.
 */
using InteropDependencies.CursorPath;
using InteropDependencies.PathEdit;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using WPFSharedFiles;

namespace WPFCommonFiles.CursorPath
{
    public class CursorPathEditCoordinator : ICursorPathEditCoordinator
    {
        private readonly IPathEditGate _pathEditGate;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;

        public CursorPathEditCoordinator(IPathEditGate pathEditGate, IReusableDialogWrapper reusableDialogWrapper, IApplicationMainWindowWrapper applicationMainWindowWrapper)
        {
            // All three collaborators are required, so a null fails at construction rather than on
            // first use.
            _pathEditGate = pathEditGate ?? throw new System.ArgumentNullException(nameof(pathEditGate));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new System.ArgumentNullException(nameof(reusableDialogWrapper));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new System.ArgumentNullException(nameof(applicationMainWindowWrapper));
        }

        public bool CanEdit()
        {
            // True only when the selection qualifies and nothing selected is already in editing
            // mode.
            return ShouldCoordinateEditing() && ShouldStartEditing();
        }

        public void StartEditing()
        {
            if (ShouldShowSimplifiedCursorPathDialog())
            {
                var pathSimplificationType = ShowSimplifiedCursorPathDialog();

                // None comes from a dialog result that matches no option; returning here skips
                // both simplification and StartEditingCursorPath.
                if (pathSimplificationType == CursorPathSimplificationType.None) 
                {
                    return;
                }  

                // Simplification runs before editing starts; when no dialog is needed, editing
                // starts on the path as it is.
                _pathEditGate.SimplifyCursorPath(pathSimplificationType);
            }

            _pathEditGate.StartEditingCursorPath();
        }

        public void StopEditing()
        {
            _pathEditGate.StopEditingCursorPath();
        }

        public bool ShouldCoordinateEditing()
        {
            return _pathEditGate.GetNumberOfSelectedCursorPathEditableMedia() == 1
                || _pathEditGate.IsCursorPathEffectSelected();
        }

        public void CoordinateEditing()
        {
            // Works as a toggle on the editing state alone and does not recheck
            // ShouldCoordinateEditing.
            if (ShouldStartEditing())
            {
                StartEditing();
            }
            else
            {
                StopEditing();
            }
        }

        private bool ShouldStartEditing()
        {
            return !_pathEditGate.IsAnySelectedMediaInCursorPathEditingMode();
        }

        private bool ShouldShowSimplifiedCursorPathDialog()
        {
            return !_pathEditGate.DoAnySelectedMediaHaveSimplifiedCursorPath()
                && !_pathEditGate.IsCursorPathEffectSelected();
        }

        private CursorPathSimplificationType ShowSimplifiedCursorPathDialog()
        {
            var pathOptions = new List<CursorPathSimplificationComboBoxOption>
            {
                new CursorPathSimplificationComboBoxOption(CursorPathSimplificationType.ExistingPath),
                new CursorPathSimplificationComboBoxOption(CursorPathSimplificationType.NewPath)
            };

            // The preselected value is the existing-path option's display name; the list always
            // contains that option, so the null-conditional never yields null here.
            var viewModel = new ComboBoxReusableDialogViewModel()
            {
                HeaderText = Resources.IDS_CursorPath_Simplification_Header,
                BodyMessage = Resources.IDS_CursorPath_Simplification_Message,
                ComboBoxLabelText = Resources.IDS_CursorPath_Simplification_Option,
                ComboBoxOptions = pathOptions,
                ComboBoxSelectedValue = pathOptions
                    .FirstOrDefault(o => o.CursorPathSimplificationType == CursorPathSimplificationType.ExistingPath)?
                    .DisplayName,
                PrimaryButtonText = Resources.IDS_Continue,
                ShowPrimaryActionButton = true,
                SecondaryButtonText = Resources.IDS_Cancel,
                ShowSecondaryActionButton = true,
                ReusableDialogAutomationID = NeverTranslateNS.NeverTranslateClass.NeverTranslate("t-CursorPathSimplificationDialog"),
                PrimaryButtonAutomationID = NeverTranslateNS.NeverTranslateClass.NeverTranslate("t-ContinueButton")

            };

            var selectedTypeName = _reusableDialogWrapper.ShowComboBoxDialogModal(_applicationMainWindowWrapper.Window, viewModel);

            // The dialog reports a display name, so the chosen type is found by comparing names,
            // and a name that matches no option becomes None.
            var selectedOption = pathOptions
                .FirstOrDefault(o => o.DisplayName == selectedTypeName);

            if (selectedOption == null)
            {
                return CursorPathSimplificationType.None;
            }

            return selectedOption.CursorPathSimplificationType;
        }
    }


    public class CursorPathSimplificationComboBoxOption : IReusableContentComboBoxOption
    {
        public CursorPathSimplificationComboBoxOption(CursorPathSimplificationType cursorPathSimplificationType)
        {
            CursorPathSimplificationType = cursorPathSimplificationType;
        }

        public CursorPathSimplificationType CursorPathSimplificationType { get; }

        /// <summary>
        /// Recomputed from resources on every read; the preselection and the lookup of the dialog
        /// result both use it, so they stay consistent.
        /// </summary>
        public string DisplayName => ToDisplayName();

        private string ToDisplayName()
        {
            switch (CursorPathSimplificationType)
            {
                case CursorPathSimplificationType.NewPath:
                    return Resources.IDS_CursorPath_Simplification_Create_New_Path;
                case CursorPathSimplificationType.ExistingPath:
                    return Resources.IDS_CursorPath_Simplification_Simplify_Existing_Path;

                default:
                    // None and any other type get an empty name.
                    return string.Empty;
            }
        }
    }
}
