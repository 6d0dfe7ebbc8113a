/*
 * Backs a dialog offering three steps to improve speech-to-text: profile training, microphone
 * setup and adding words. Each step's done flag starts from the editor config, and each command
 * opens the matching dialog through the speech-to-text gate. When that dialog reports success, the
 * flag is set true both in the config and on the view model, so this dialog and others later built
 * from the same config see it. Otherwise a system beep plays and nothing changes.
 */
using WPFCommonFiles.Interfaces;
using System;
using System.Media;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.ViewModel
{
    public class ImproveSpeechToTextDialogViewModel : ReusableDialogViewModel
    {
        private readonly IEditorConfig _config;
        private readonly ISpeechToTextGate _speechToTextGate;

        /// <summary>
        /// These mirror the config flags. They are copied once in the constructor, so later config
        /// changes made elsewhere are not picked up.
        /// </summary>
        private bool _profileTrainingDone;
        private bool _micSetupDone;
        private bool _addWordsDone;

        public ImproveSpeechToTextDialogViewModel(IEditorConfig config, ISpeechToTextGate speechToTextGate)
        {
            _config = config;
            _speechToTextGate = speechToTextGate;

            // All texts come from localized resources.
            HeaderText = Resources.IDS_Speech2Text_Header;
            PrimaryButtonText = Resources.IDS_OK;
            SecondaryButtonText = Resources.IDS_Cancel;
            CheckboxText = Resources.IDS_DontShowAgain;

            ProfileTrainingDone = _config.ImproveSpeechConfig.ProfileTrainingDone;
            MicSetupDone = _config.ImproveSpeechConfig.MicSetupDone;
            AddWordsDone = _config.ImproveSpeechConfig.AddWordsDone;
        }

        public bool ProfileTrainingDone
        {
            get => _profileTrainingDone;
            set => SetProperty(ref _profileTrainingDone, value);
        }

        public bool MicSetupDone
        {
            get => _micSetupDone;
            set => SetProperty(ref _micSetupDone, value);
        }

        public bool AddWordsDone
        {
            get => _addWordsDone;
            set => SetProperty(ref _addWordsDone, value);
        }

        private void ProfileTrainingSelected()
        {
            if (_speechToTextGate.ShowProfileTrainingDialog())
            {
                // The chained assignment writes true to the config first and then to the property.
                // Neither flag is ever set back to false here.
                ProfileTrainingDone = _config.ImproveSpeechConfig.ProfileTrainingDone = true;
            }
            else
            {
                // an error occurred
                SystemSounds.Beep.Play();
            }
        }

        public ICommand ProfileTrainingSelectedCommand
        {
            get
            {
                // Created on first access and cached, so every binding gets the same command
                // instance.
                return _ProfileTrainingSelectedCommand ??
                    (_ProfileTrainingSelectedCommand = new RelayCommand(
                              new Action(ProfileTrainingSelected),
                              new Func<bool>(() => { return true; }))); // No condition is needed for this command
            }
        }

        private ICommand _ProfileTrainingSelectedCommand;

        private void MicSetupSelected()
        {
            // Same pattern as profile training: success marks the microphone step done in both
            // places, and failure only beeps.
            if (_speechToTextGate.ShowMicSetupDialog())
            {
                MicSetupDone = _config.ImproveSpeechConfig.MicSetupDone = true;
            }
            else
            {
                // an error occurred
                SystemSounds.Beep.Play();
            }
        }

        public ICommand MicSetupSelectedCommand
        {
            get
            {
                return _MicSetupSelectedCommand ??
                    (_MicSetupSelectedCommand = new RelayCommand(
                              new Action(MicSetupSelected),
                              new Func<bool>(() => { return true; }))); // No condition is needed for this command
            }
        }

        private ICommand _MicSetupSelectedCommand;

        private void AddWordsSelected()
        {
            // Success marks the add-words step done in both the config and the view model.
            if (_speechToTextGate.ShowAddRemoveWordsDialog())
            {
                AddWordsDone = _config.ImproveSpeechConfig.AddWordsDone = true;
            }
            else
            {
                // an error occurred
                SystemSounds.Beep.Play();
            }
        }

        public ICommand AddWordsSelectedCommand
        {
            get
            {
                // Built lazily and cached in _AddWordsSelectedCommand, like the other two
                // commands.
                return _AddWordsSelectedCommand ??
                    (_AddWordsSelectedCommand = new RelayCommand(
                              new Action(AddWordsSelected),
                              new Func<bool>(() => { return true; }))); // No condition is needed for this command
            }
        }

        private ICommand _AddWordsSelectedCommand;
    }
}
