/*
 * Checks that a command-line file path names an existing file, and warns the user in a modal
 * dialog when it does not.
 */
using System;
using SystemInterface.IO;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFElementsRes;

namespace WPFCamtasia.CommandLine
{
    public class CommandLineValidator : ICommandLineValidator
    {
        private readonly IFile _fileWrapper;
        private readonly IReusableDialogWrapper _reusableDialog;

        public CommandLineValidator(IFile fileWrapper, IReusableDialogWrapper reusableDialog)
        {
            _fileWrapper = fileWrapper ?? throw new ArgumentNullException(nameof(fileWrapper));
            _reusableDialog = reusableDialog ?? throw new ArgumentNullException(nameof(reusableDialog));
        }

        /// <summary>
        /// Null or empty paths fail silently. A non-empty path that does not exist fails after a
        /// warning that shows the path inserted into the resource message. The method returns true
        /// only when the file exists.
        /// </summary>
        public bool Validate(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            if (!_fileWrapper.Exists(filePath))
            {
                string message = string.Format(WPFElementsRes.Properties.Resources.IDS_File_Not_Found, filePath);
                _reusableDialog.ShowModal(message, MessageBoxContentImage.Warning);
                return false;
            }

            return true;
        }
    }
}
