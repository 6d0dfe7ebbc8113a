/*
 * Renders a project to an MP4 file behind a progress dialog and then injects interactivity
 * features into the result. It checks its inputs, sets the dialog texts, reads the render mode and
 * performance setting from native config, and passes everything to the production coordinator.
 * Render errors are reported in a modal dialog.
 */
using System;
using System.Windows;
using InteropDependencies;
using InteropDependencies.Registry;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Production;
using WPFCommonFiles.Extensions;
using WPFElementsRes.Properties;
using System.IO;
using WPFCommonFiles.DataTypes;
using NeverTranslateNS;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCamtasia.Share
{
    internal class ShareProductionCoordinator
    {
        private readonly IProjectProductionWithProgressCoordinator
            _projectProductionWithProgressCoordinator;

        private readonly IEditorInterop _editorInterop;
        private readonly IReusableDialogWrapper _reusableDialog;

        public ShareProductionCoordinator(IProjectProductionWithProgressCoordinator projectProductionWithProgressCoordinator, IEditorInterop editorInterop, IReusableDialogWrapper reusableDialog)
        {
            _projectProductionWithProgressCoordinator = projectProductionWithProgressCoordinator ??
                                                        throw new ArgumentNullException(nameof(
                                                            projectProductionWithProgressCoordinator));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _reusableDialog = reusableDialog ?? throw new ArgumentNullException(nameof(reusableDialog));
        }

        /// <summary>
        /// Returns true only when production neither failed nor was cancelled and the interactivity
        /// step has been reached. Returns false after an error dialog or a cancel.
        /// </summary>
        public bool ProduceProjectToFile(string outputFilePath, string projectFilePath, Size outputDimensions)
        {
            // Whitespace-only paths are rejected the same way as null, with ArgumentNullException.
            if (string.IsNullOrWhiteSpace(outputFilePath))
            {
                throw new ArgumentNullException(nameof(outputFilePath));
            }

            if (string.IsNullOrWhiteSpace(projectFilePath))
            {
                throw new ArgumentNullException(nameof(projectFilePath));
            }

            // Only Size.Empty is rejected; a zero size such as 0x0 is not Size.Empty and passes.
            if (outputDimensions == Size.Empty)
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("outputDimensions should not be empty"));
            }

            // Sets the dialog texts before production starts. The description includes only the
            // project file name, so "C:\p\demo.tscproj" shows as "demo.tscproj".
            _projectProductionWithProgressCoordinator.ProgressDialogTitle = Resources.IDS_Produce_Video;
            _projectProductionWithProgressCoordinator.ProgressDialogDescription = string.Format(Resources.IDS_Producing_Project, Path.GetFileName(projectFilePath));

            // The stored integer is cast straight to RenderMode without a range check.
            RenderMode renderMode = (RenderMode)_editorInterop.GetNativeConfigIntValue(NativeConfigType.CamtasiaEditor_ExportRenderMode);
            string nativeConfigStringValue = _editorInterop.GetNativeConfigStringValue(NativeConfigType.CamtasiaEditor_ExportRenderPerformance);

            ProgressDialogResult result = _projectProductionWithProgressCoordinator.CoordinateMp4Production(outputFilePath,
                projectFilePath, outputDimensions, renderMode, nativeConfigStringValue);

            // Only Error and Cancelled stop the flow. Every other result falls through to the
            // interactivity step.
            switch (result)
            {
                case ProgressDialogResult.Error:
                    // Takes the message text from the coordinator's FailureMessage, read after
                    // production has returned.
                    _reusableDialog.ShowModal(Resources.IDS_Produce_Video,
                        string.Format(Resources.IDS_Production_Render_Error,
                            _projectProductionWithProgressCoordinator.FailureMessage),
                             MessageBoxImage.Error);
                    return false;
                case ProgressDialogResult.Cancelled:
                    return false;
                default:
                    break;
            }

            // Passes the project name without its extension, so "demo.tscproj" becomes "demo".
            _editorInterop.InjectInteractivityFeaturesInMP4(outputFilePath, Path.GetFileNameWithoutExtension(projectFilePath), projectFilePath, outputDimensions);
            return true;
        }
    }
}
