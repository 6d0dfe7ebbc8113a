using System.Collections.Generic;
using WPFCamtasia.Presets;
using WPFCommonFiles.Shortcuts;
using WPFCommonFiles.WindowWrappers;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia
{
    /// <summary>
    /// Delegate to the MainWindowViewModel class for filling available keys as when shortcuts are executed, it will determine what to do if needed.
    /// </summary>
    public delegate IEnumerable<ShortcutCommandID> GetReservedShortcutsFunction();
    
    /// <summary>
    /// Delegate to the MainWindowViewModel class for creating assets.
    /// </summary>
    public delegate void CreateAssetFromFilesFunction(List<string> mediaFilenames);

    /// <summary>
    /// Delegate to the MainWindowViewModel class for creating preview windows.
    /// </summary>
    public delegate IWindowOwner GetPreviewWindowOwner();

    /// <summary>
    /// Delegate to the MainWindowViewModel class for creating preview windows in full screen mode.
    /// </summary>
    public delegate IWindowOwner GetFullScreenPreviewWindowOwner();

    /// <summary>
    /// Delegate to the MainWindowViewModel class for checking voice narration dialog cancel options.
    /// </summary>
    public delegate ReusableDialogButtonType GetVoiceNarrationCancelOptionsFunction();

    /// <summary>
    /// Delegate to the MainWindowViewModel class for reliving project corrupted on save event.
    /// </summary>
    public delegate bool HandleProjectCorruptedOnSaveFunction();

    /// <summary>
    /// Method used to prompt the user to open a project from its zip bundle upon opening the zip file.
    /// </summary>
    /// <param name="viewModel">Contains the view model.</param>
    /// <returns>True if the user wants to open the zip project.</returns>
    public delegate bool PromptOpenZippedProjectDialogFunction(Project.ImportProjectAsZipContentViewModel viewModel);

    /// <summary>
    /// Method that retrieves a default generator for cursor effects when the project is closed or a new one is opened.
    /// </summary>
    /// <returns>A default generator for cursor effects.</returns>
    public delegate IPresetableToolDefaultGenerator GetCursorEffectsDefaultGeneratorFunction();

    /// <summary>
    /// Method that retrieves a default generator for behavior effects when the project is closed or a new one is opened.
    /// </summary>
    /// <returns>A default generator for behavior effects.</returns>
    public delegate IPresetableToolDefaultGenerator GetBehaviorEffectsDefaultGeneratorFunction();

    /// <summary>
    /// Method that retrieves a default generator for right-click cursor effects when the project is closed or a new one is opened.
    /// </summary>
    /// <returns>A default generator for right-click cursor effects.</returns>
    public delegate IPresetableToolDefaultGenerator GetRightClickCursorEffectsDefaultGeneratorFunction();

    /// <summary>
    /// Method that retrieves a default generator for left-click cursor effects when the project is closed or a new one is opened.
    /// </summary>
    /// <returns>A default generator for left-click cursor effects.</returns>
    public delegate IPresetableToolDefaultGenerator GetLeftClickCursorEffectsDefaultGeneratorFunction();

    /// <summary>
    /// Method that retrieves a default generator for audio effects when the project is closed or a new one is opened.
    /// </summary>
    /// <returns>A default generator for audio effects.</returns>
    public delegate IPresetableToolDefaultGenerator GetAudioEffectsDefaultGeneratorFunction();

    /// <summary>
    /// Method that retrieves a default generator for visual-click cursor effects when the project is closed or a new one is opened.
    /// </summary>
    /// <returns>A default generator for visual-click cursor effects.</returns>
    public delegate IPresetableToolDefaultGenerator GetVisualEffectsDefaultGeneratorFunction();
}
