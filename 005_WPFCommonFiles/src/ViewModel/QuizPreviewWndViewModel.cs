/*
 * Sets up a resizable, minimizable dialog for previewing a quiz at a given URL. It has no action
 * buttons, no footer and no blur, and the Escape key is disabled, so it is closed through its
 * window controls.
 */
using System.Windows;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.ViewModel
{
    public class QuizPreviewWndViewModel : ReusableDialogViewModel
    {
        private string _quizURL;

        public QuizPreviewWndViewModel(string quizURL)
        {
            QuizURL = quizURL;
            ShowSecondaryActionButton = false;
            BlurRadiusAmount = 0;
            Resizeable = ResizeMode.CanResize;
            MinimumWidth = 400;
            MinimumHeight = 154;
            Margin = new Thickness(20);
            EnableEscapeKey = false;
            ShowPrimaryActionButton = false;
            ShouldShowFooter = false;
            ShowWindowMinimizeButton = true;
        }

        public string QuizURL
        {
            get
            {
                return _quizURL;
            }
            // The setter raises a notification on every assignment, even when the value is
            // unchanged.
            set
            {
                _quizURL = value;
                OnPropertyChanged("QuizURL");
            }
        }
    }
}
