/*
 * Shows a quiz preview window for a URL, reusing the one it holds while that window is visible and
 * bringing it forward; otherwise it builds a new dialog, fixes its content height and width, and
 * gives it the main window as owner.
 */
using System.Windows;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Helpers
{
    public static class QuizPreview
    {
        /// <summary>
        /// Shared across calls; only ShowQuizPreview sets or clears it.
        /// </summary>
        private static ReusableDialog g_quizPreview;

        public static void ShowQuizPreview(string quizURL)
        {
            if (g_quizPreview != null)
            {
                if (g_quizPreview.IsVisible)
                {
                    (g_quizPreview.DataContext as QuizPreviewWndViewModel).QuizURL = quizURL;
                    g_quizPreview.WindowState = WindowState.Normal;
                    g_quizPreview.Activate();
                    return;
                }
                else
                {
                    // A held window that is no longer visible is dropped, so a fresh dialog
                    // replaces it.
                    g_quizPreview = null;
                }
            }

            var quizPreviewDialog = new ReusableDialog(new QuizPreviewContent(quizURL))
            {
                AllowsTransparency = false
            };

            quizPreviewDialog.MaxWidth = 580;
            quizPreviewDialog.ShowInTaskbar = true;
            g_quizPreview = quizPreviewDialog;

            // Fix the height of the dialog contents.
            const double contentHeight = 300.0;
            g_quizPreview.SetHeightForContent(contentHeight);

            g_quizPreview.Owner = Application.Current.MainWindow;
            g_quizPreview.Show();
        }
    }
}
