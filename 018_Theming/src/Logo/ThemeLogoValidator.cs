/*
 * Checks through the media gate whether a chosen logo file may be added as a project source. On
 * refusal it shows a modal warning naming the file over the theme manager window and reports
 * false; otherwise it reports true without any dialog.
 */
using System;
using System.IO;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;

namespace Theming.Logo
{
    public class ThemeLogoValidator
    {
        private readonly IMediaBinGate _mediaBinGate;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly GetThemeManagerWindowFunction _getThemeManagerWindowFunction;

        public ThemeLogoValidator(IMediaBinGate mediaBinGate, IReusableDialogWrapper reusableDialogWrapper, GetThemeManagerWindowFunction getThemeManagerWindowFunction)
        {
            _mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _getThemeManagerWindowFunction = getThemeManagerWindowFunction ?? throw new ArgumentNullException(nameof(getThemeManagerWindowFunction));
        }

        public bool ValidateLogoFile(string filePath)
        {
            if (!_mediaBinGate.CanAddSourceToProject(filePath))
            {
                string failedMessage = string.Format(Resources.IDS_Import_Failed_General, Path.GetFileName(filePath));
                // The owner window is obtained through the delegate at the moment of failure
                // rather than at construction, so the dialog attaches to whatever window the
                // delegate returns then.
                _reusableDialogWrapper.ShowModal(@"Camtasia", failedMessage, Resources.IDS_OK,string.Empty, System.Windows.MessageBoxImage.Warning, HelpTopics.Default, _getThemeManagerWindowFunction());
                return false;
            }
            return true;
        }

    }
}
