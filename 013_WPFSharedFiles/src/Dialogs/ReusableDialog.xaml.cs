/*
 * Hosts a ReusableDialogContent in a window whose DataContext is that content's view model. Static
 * helpers build the window with an owner, taskbar and startup-location settings, then show it
 * modally or modelessly. Window events route to the view model: Escape closes only when the view
 * model allows it, and Closing is cancelled when CanClose returns false. Deactivation or moving
 * the window closes open popups. On Closed, the content is notified and then detached.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using WPFCommonControls.AttachedBehaviors;
using WPFSharedFiles.Extensions;

namespace WPFSharedFiles.Dialogs
{
    /// <summary>
    /// To Use:
    /// Step 1: Create a class that derives from ReusableDialogContent and place it w/ 
    ///         your content (for example, TipContent.cs/TipContent.xaml)
    ///
    /// Step2: To display the dialog:
    ///    ReusableDialog.ShowModal(new TipContent { ViewModel = _tipViewModel }, true);
    /// </summary>
    public partial class ReusableDialog
    {
        #region constructor that creates the reusable dialog and stuff
        public ReusableDialog( ReusableDialogContent content)
        {
            InitializeComponent();
            ReusableDialogContent.Content = content;
            // The window shares the content's view model, so bindings in both the window and the
            // content read the same object.
            ViewModel = content.ViewModel;
            this.KeyDown += CloseWindowOnEscape;

            this.Deactivated += CheckPopup;
            this.LocationChanged += CheckPopup;
            this.Closed += DialogClosed;
            // Every close path passes through OnClosing, including Close calls from the Escape
            // handler.
            this.Closing += OnClosing;
            // Extra dictionaries supplied by the content are merged into this window's resources,
            // so window-level lookups can resolve them.
            Resources.MergedDictionaries.AddRange(content.AdditionalResourceDictionaries);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (!ViewModel.CanClose())
            {
                e.Cancel = true;
            }
        }

        private void DialogClosed(object sender, EventArgs e)
        {
            // The pattern check is needed because Content is typed as object; a
            // non-ReusableDialogContent value is just cleared without a callback.
            if (this.ReusableDialogContent.Content is ReusableDialogContent reusableDialogContent)
            {
                reusableDialogContent.OnReusableDialogClosed();
            }
            // Clearing the inner content after close detaches the content from this window, so
            // the same content instance is no longer parented here.
            this.ReusableDialogContent.Content = null;
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// When ShowDialog returns null the result is None; otherwise the view model's
        /// ButtonClicked is returned, whether the dialog result was true or false.
        /// </summary>
        public static ReusableDialogButtonType ShowReusableDialog(ReusableDialogContent content)
        {
            var dialog = CreateReusableDialog(content, Application.Current.MainWindow);

            return dialog.ShowDialog().HasValue
                ? dialog.ButtonClicked
                : ReusableDialogButtonType.None;
        }

        public static void ShowReusableDialogNonModal(ReusableDialogContent content)
        {
            // Modeless dialogs are created with showInTaskbar true, and Show returns at once
            // without waiting for a result.
            var dialog = CreateReusableDialog(content, Application.Current.MainWindow, true);

            dialog.Show();
        }

        public static bool ShowModal(ReusableDialogContent content, Window owner, bool showInTaskbar = false, WindowStartupLocation windowStartupLocation = WindowStartupLocation.CenterScreen)
        {
            var dialog = CreateReusableDialog(content, owner, showInTaskbar, windowStartupLocation);

            // GetValueOrDefault turns a null dialog result into false.
            return dialog.ShowDialog().GetValueOrDefault();
        }

        /// <summary>
        /// Uses the application's main window as owner and keeps the CenterScreen default.
        /// </summary>
        public static bool ShowModal(ReusableDialogContent content, bool showInTaskbar = false) => ShowModal(content, Application.Current.MainWindow, showInTaskbar);

        /// <summary>
        /// Only builds and configures the window; the caller must call Show or ShowDialog.
        /// </summary>
        public static ReusableDialog CreateReusableDialog(ReusableDialogContent content, Window owner, bool showInTaskbar = false, WindowStartupLocation windowStartupLocation = WindowStartupLocation.CenterScreen)
        {
            var dialog = new ReusableDialog(content)
            {
                Owner = owner,
                ShowInTaskbar = showInTaskbar,
                WindowStartupLocation = windowStartupLocation
            };

            return dialog;
        }
        #endregion

        #region Properties
        public ReusableDialogViewModel ViewModel
        {
            // Returns null when the DataContext is not a ReusableDialogViewModel.
            get => DataContext as ReusableDialogViewModel;
            set => DataContext = value;
        }
        #endregion

        #region Private methods

        private void CloseWindowOnEscape(object sender, KeyEventArgs e)
        {
            if (ViewModel.EnableEscapeKey && e.Key == Key.Escape)
            {
                // Marking the key handled stops Escape from being handled again further along the
                // route.
                e.Handled = true;
                if (DialogResult is not null)
                {
                    DialogResult = false;
                }

                // Close raises Closing, so a view model whose CanClose returns false keeps the
                // window open even after Escape.
                Close();
            }
        }

        private void CheckPopup(object sender, EventArgs e)
        {
            // Both Deactivated and LocationChanged use this handler.
            PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary(false);
        }

        private ReusableDialogButtonType ButtonClicked => ViewModel.ButtonClicked;
        #endregion

        #region Public Methods
        /// <summary>
        /// Adjusts the height of the dialog based on the height of the content.
        /// </summary>
        public void SetHeightForContent(double contentHeight)
        {
            var viewModel = DataContext as ReusableDialogViewModel;
            // Adds 35 to the content height, plus 60 more when a footer is shown. For example,
            // content of 200 with a footer gives 295.
            var height = contentHeight + 35;
            if (viewModel.ShouldShowFooter)
            {
                height += 60;
            }
            // SizeToContent is set to Manual before Height is assigned, so content sizing does not
            // override the explicit height.
            SizeToContent = SizeToContent.Manual;
            Height = height;
        }
        #endregion
    }
}
