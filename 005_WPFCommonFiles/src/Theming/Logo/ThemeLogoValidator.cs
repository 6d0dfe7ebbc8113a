/*
 * Decides whether a file may serve as a theme logo by asking the media bin gate whether it could
 * be added as a project source. If the gate refuses, the user sees a warning dialog naming the
 * file before false is returned. The dialog's owner window is obtained from the injected function
 * each time a check fails, not once at construction.
 */
#nullable enable
using System.IO;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.MediaBin;
using SharedManagedTypes.IOHelpers;
using Theming.ViewModels;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using HelpTopics = InteropDependencies.ExternalWebAccess.HelpTopics;

namespace Theming.Logo
{
    public class ThemeLogoValidator
    {
        private readonly IMediaBinGate _mediaBinGate;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly GetThemeManagerWindowFunction _getThemeManagerWindowFunction;

        public ThemeLogoValidator(
            IMediaBinGate mediaBinGate,
            IReusableDialogWrapper reusableDialogWrapper,
            GetThemeManagerWindowFunction getThemeManagerWindowFunction)
        {
            _mediaBinGate = mediaBinGate ?? throw new System.ArgumentNullException(nameof(mediaBinGate));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new System.ArgumentNullException(nameof(reusableDialogWrapper));
            _getThemeManagerWindowFunction = getThemeManagerWindowFunction ?? throw new System.ArgumentNullException(nameof(getThemeManagerWindowFunction));
        }

        public bool ValidateLogoFile(string filePath)
        {
            if (!_mediaBinGate.CanAddSourceToProject(filePath))
            {
                // The resource format string receives just the file name, so the message never
                // shows the full path.
                var message = string.Format(Resources.IDS_Import_Failed_General, Path.GetFileName(filePath));
                // Shows the warning with an OK button and an empty second button label. It links
                // to the help topic for unsupported actions and uses the window returned by the
                // injected function as the dialog's parent.
                _reusableDialogWrapper.ShowModal("Camtasia Editor",
                                                 message,
                                                 Resources.IDS_OK,
                                                 string.Empty,
                                                 MessageBoxContentImage.Warning,
                                                 HelpTopics.TROUBLESHOOTING_ACTION_UNSUPPORTED,
                                                 _getThemeManagerWindowFunction.Invoke());
                // The dialog is shown before false is returned, so callers need not tell the user
                // themselves.
                return false;
            }
            return true;
        }
    }
}
