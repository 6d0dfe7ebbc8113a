/*
 * Code-behind for the upload-settings dialog body, with an UploadSettingsVm as its DataContext. It
 * checks the prompted file name on every text change. Empty text shows an error popup. Any
 * character from the view model's InvalidCharacters triggers a beep, a popup listing those
 * characters, and their removal from the box. A dispatcher timer closes the popup five seconds
 * after it opens. Clicking the popup or typing valid text closes it sooner, and every close stops
 * the timer.
 */
using System;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using static CommonManagedRes.PluginResources;

namespace PluginCommon.UI
{
    public partial class UploadSettingsDialogContent : PluginDialogContent
    {
        /// <summary>
        /// Started when the error popup opens and stopped whenever it closes, whether by timeout,
        /// click or valid input.
        /// </summary>
        private readonly DispatcherTimer _popupTimer;
        private readonly UploadSettingsVm _viewModel;
        /// <summary>
        /// Set just before the handler rewrites the text itself, so the TextChanged raised by that
        /// write is skipped instead of being checked again.
        /// </summary>
        private bool _ignoreNextChange;

        public UploadSettingsDialogContent(UploadSettingsVm viewModel)
        {
            DataContext = _viewModel = viewModel;
            _popupTimer = new DispatcherTimer(TimeSpan.FromSeconds(5),
                                              DispatcherPriority.Normal,
                                              FileNameErrorPopupTimeout,
                                              Dispatcher);
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Focusing and selecting all lets the user replace the suggested name by typing
            // straight away.
            if (_viewModel.ShowFileNamePrompt)
            {
                PromptedFileNameTextBox.Focus();
                PromptedFileNameTextBox.SelectAll();
            }
        }

        private void PromptedFileNameTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_ignoreNextChange)
            {
                _ignoreNextChange = false;
                return;
            }

            // Skips the check while the named popup field is still unassigned, which happens if
            // TextChanged fires while the XAML is loading.
            if (FileNameErrorPopup == null)
            {
                return;
            }

            var newText = PromptedFileNameTextBox.Text;

            if (string.IsNullOrEmpty(newText))
            {
                FileNameErrorPopupMessage.Text = Common_UploadSettingsEmptyFileName;
                if (!FileNameErrorPopup.IsOpen)
                {
                    FileNameErrorPopup.IsOpen = true;
                }
                return;
            }

            // Example: with InvalidCharacters { '/', ':' } and text "a/b:c", the message is the
            // resource text followed by " / :", and the loop removes one match per pass, leaving
            // "abc".
            if (newText.IndexOfAny(_viewModel.InvalidCharacters) != -1)
            {
                SystemSounds.Beep.Play();
                var message = _viewModel.InvalidCharacters.Aggregate(
                    Common_UploadSettingsInvalidCharacters,
                    (current, invalidChar) => $"{current} {invalidChar}"
                );

                FileNameErrorPopupMessage.Text = message;

                if (!FileNameErrorPopup.IsOpen)
                {
                    FileNameErrorPopup.IsOpen = true;
                }

                // Remove the invalid characters
                while (newText.IndexOfAny(_viewModel.InvalidCharacters) != -1)
                {
                    newText = newText.Remove(newText.IndexOfAny(_viewModel.InvalidCharacters), 1);
                }

                // The caret is clamped because removal shortens the text. For example, caret 5 in
                // "a/b:c" becomes min(5, 3) = 3, the end of "abc".
                var startIndex = PromptedFileNameTextBox.CaretIndex;
                // Must be set before Text is assigned, because that assignment raises TextChanged
                // again while this handler is still running.
                _ignoreNextChange = true;
                PromptedFileNameTextBox.Text = newText;
                PromptedFileNameTextBox.CaretIndex = Math.Min(
                    startIndex,
                    PromptedFileNameTextBox.Text.Length
                );
            }
            else
            {
                // Valid, non-empty text closes any open popup, and the Closed handler then stops
                // the timer.
                FileNameErrorPopup.IsOpen = false;
            }
        }

        private void FileNameErrorPopupOnOpened(object sender, EventArgs e)
        {
            _popupTimer.Start();
        }

        private void FileNameErrorPopupTimeout(object sender, EventArgs e)
        {
            // The tick already arrives on this control's dispatcher thread, so the close runs at
            // once. The timer is then stopped so it does not fire again.
            Dispatcher.Invoke(() => { FileNameErrorPopup.IsOpen = false; });
            _popupTimer.Stop();
        }

        /// <summary>
        /// Stopping on every close means a popup dismissed early leaves no pending tick to close a
        /// later popup too soon.
        /// </summary>
        private void FileNameErrorPopupOnClosed(object sender, EventArgs e)
        {
            _popupTimer.Stop();
        }

        private void FileNameErrorPopupOnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FileNameErrorPopup.IsOpen = false;
        }
    }
}
