/*
 * Command that saves the string form of its parameter to a text file the user picks. Execute has
 * the wrapper create a save dialog, sets a *.txt filter and, if the user confirms, writes through
 * the injected WriteAllTextFunction. Any exception from the write is caught and shown as an error
 * message through the injected ShowDialogFunction.
 */
using System;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using NeverTranslateNS;
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;

namespace IdentityIntegration.ViewModels
{
    public class SaveAsCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        private readonly ISaveFileDialogWrapper _saveFileDialogWrapper;
        private readonly WriteAllTextFunction _writeAllTextFunction;
        private readonly ShowDialogFunction _showDialogFunction;

        protected virtual void OnCanExecuteChanged(object sender, EventArgs e)
        {
            CanExecuteChanged?.Invoke(sender, e);
        }

        public SaveAsCommand(ISaveFileDialogWrapper saveFileDialogWrapper, WriteAllTextFunction writeAllTextFunction, ShowDialogFunction showDialogFunction) 
        {
            _saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
            _writeAllTextFunction = writeAllTextFunction ?? throw new ArgumentNullException(nameof(writeAllTextFunction));
            _showDialogFunction = showDialogFunction ?? throw new ArgumentNullException(nameof(showDialogFunction));
        }

        public bool CanExecute(object parameter)
        {
            // The command is always executable. CanExecuteChanged fires only when
            // OnCanExecuteChanged is called, either here or from a subclass.
            return true;
        }

        public void Execute(object parameter)
        {
            // A null parameter throws rather than saving an empty file.
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }

            _saveFileDialogWrapper.CreateFileDialog();
            _saveFileDialogWrapper.Filter = string.Format(Resources.IDS_License_Save_As_Filter, NeverTranslateClass.NeverTranslate("*.txt"));

            // A cancelled dialog writes nothing and shows no message.
            if (_saveFileDialogWrapper.ShowDialog())
            {
                try
                {
                    _writeAllTextFunction(_saveFileDialogWrapper.FileName, parameter.ToString());
                }
                catch
                {
                    string message = string.Format(Resources.IDS_License_Save_As_Error, "Camtasia Editor");
                    _showDialogFunction(message, MessageBoxContentImage.Error);
                }
            }
        }
    }
}
