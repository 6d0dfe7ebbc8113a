/*
 * A window that shows a supplied piece of dialog content and binds itself to that content's view
 * model. The static helpers create it centered on an owner window, show it modally and turn the
 * outcome into either the view model's button choice or a bool. Escape closes it only when the
 * view model allows Escape, moving or deactivating it closes open popups, and closing it detaches
 * the content.
 */
using System;
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.ViewModel;

namespace WPFCommonFiles.Dialogs
{
    public partial class ReusableDialog : Window
    {
        public ReusableDialog(ReusableDialogContent content)
        {
            InitializeComponent();
            ReusableDialogContent.Content = content;
            // The ViewModel setter stores it in DataContext, so the view model getter,
            // ButtonClicked and SetHeightForContent all read it from there.
            ViewModel = content.ViewModel;
            KeyDown += CloseWindowOnEscape;
            // Deactivation and moving both close popups, so a popup is not left floating away from
            // the dialog.
            Deactivated += CheckPopup;
            LocationChanged += CheckPopup;
            Closed += DialogClosed;
        }
        void DialogClosed(object sender, EventArgs e)
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Clears the content when the window closes, which releases that content from this
            // window.
            ReusableDialogContent.Content = null;
        }

        public static ReusableDialogButtonType ShowReusableDialog(ReusableDialogContent content)
        {
            var dlg = CreateReusableDialog(content, Application.Current.MainWindow);
            // Returns the view model's ButtonClicked rather than the true or false dialog result,
            // so closing with Escape still reports whatever ButtonClicked holds. None is returned
            // only when ShowDialog gives no value.
            return dlg.ShowDialog().HasValue ? dlg.ButtonClicked : ReusableDialogButtonType.None;
        }

        public static bool ShowModal(ReusableDialogContent content, Window owner,
            bool showInTaskbar = false)
        {
            var dlg = CreateReusableDialog(content, owner, showInTaskbar);
            // A null dialog result counts as false.
            return dlg.ShowDialog().GetValueOrDefault();
        }

        public static bool ShowModal(ReusableDialogContent content, bool showInTaskbar = false)
        {
            return ShowModal(content, Application.Current.MainWindow, showInTaskbar);
        }

        private static ReusableDialog CreateReusableDialog(ReusableDialogContent content, Window owner,
            bool showInTaskbar = false)
        {
            return new ReusableDialog(content) {
                Owner = owner,
                ShowInTaskbar = showInTaskbar,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
        }

        public ReusableDialogViewModel ViewModel
        {
            get => DataContext as ReusableDialogViewModel;
            set => DataContext = value;
        }

        private void CloseWindowOnEscape(object sender, KeyEventArgs e)
        {
            // Escape is ignored unless the view model enables it. Marking the key handled and
            // setting DialogResult to false makes ShowDialog return false for ShowModal callers.
            if (ViewModel.EnableEscapeKey && e.Key == Key.Escape)
            {
                e.Handled = true;
                DialogResult = false;
                Close();
            }
        }

        private void CheckPopup(object sender, EventArgs e)
        {
            PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary(false);
        }

        private ReusableDialogButtonType ButtonClicked => ViewModel.ButtonClicked;

        public void SetHeightForContent(double contentHeight)
        {
            var vm = DataContext as ReusableDialogViewModel;
            // Adds 35 to the content height and 60 more when a footer shows, so content of 200
            // gives 235, or 295 with a footer.
            double heightToSet = 35 + contentHeight;
            if (vm.ShouldShowFooter)
            {
                heightToSet += 60;
            }

            // Switched to Manual so the window keeps the computed height instead of sizing itself
            // to its content.
            SizeToContent = SizeToContent.Manual;
            Height = heightToSet;
        }
    }
}
