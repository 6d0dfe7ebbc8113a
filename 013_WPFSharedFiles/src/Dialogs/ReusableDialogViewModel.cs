/*
 * Holds the bindable texts, flags and layout values that a reusable dialog shows, and exposes four
 * commands for its footer buttons and help. Each button command first records in ButtonClicked
 * which button was clicked, then calls an overridable handler whose default sets DialogResult. The
 * primary and secondary commands ask overridable predicates whether they can run; the third button
 * and help have no predicate, so they are always enabled. The layout flags and sizes are plain
 * auto-properties that raise no change notification, so they must be set before the view reads
 * them.
 */
using System.Windows;
using Prism.Commands;
using WPFCommonViewModel.ViewModel;

namespace WPFSharedFiles.Dialogs
{
    /// <summary>
    /// View model of a ReusableDialog: its header, footer buttons, check box and size. Derived
    /// view models set the texts and flags and override the button handlers.
    /// </summary>
    public class ReusableDialogViewModel : ViewModelBase
    {
        private string _headerText;
        private string _primaryButtonText;
        private string _secondaryButtonText;
        private string _thirdButtonText;
        private string _checkboxText;
        private bool _checkBoxChecked;
        private bool? _dialogResult;

        public ReusableDialogViewModel()
        {
            // DelegateCommand evaluates the CanClick predicates only when asked. A derived class
            // whose condition changes must call RaiseCanExecuteChanged on the command before the
            // button state refreshes.
            PrimaryButtonCommand = new DelegateCommand(OnPrimaryButton, PrimaryButtonCanClick);
            SecondaryButtonCommand = new DelegateCommand(OnSecondaryButton, SecondaryButtonCanClick);
            ThirdButtonCommand = new DelegateCommand(OnThirdButton);
            HelpCommand = new DelegateCommand(ShowHelp);
        }

        #region Properties
        public DelegateCommand PrimaryButtonCommand { get; }
        public DelegateCommand SecondaryButtonCommand { get; }
        public DelegateCommand ThirdButtonCommand { get; }
        public DelegateCommand HelpCommand { get; }

        public string HeaderText
        {
            get => _headerText;
            set => SetProperty(ref _headerText, value);
        }

        public string PrimaryButtonText
        {
            get => _primaryButtonText;
            set => SetProperty(ref _primaryButtonText, value);
        }

        public string SecondaryButtonText
        {
            get => _secondaryButtonText;
            set => SetProperty(ref _secondaryButtonText, value);
        }

        public string ThirdButtonText
        {
            get => _thirdButtonText;
            set => SetProperty(ref _thirdButtonText, value);
        }

        public string CheckboxText
        {
            get => _checkboxText;
            set => SetProperty(ref _checkboxText, value);
        }

        public bool CheckBoxChecked
        {
            get => _checkBoxChecked;
            set => SetProperty(ref _checkBoxChecked, value);
        }

        /// <summary>
        /// From here on the properties raise no PropertyChanged, unlike the texts above; changing
        /// them after the view has bound them has no visible effect.
        /// </summary>
        public bool ShowWindowCloseButton { get; set; } = true;
        public bool ShowWindowMinimizeButton { get; set; }
        public bool ShowCheckbox { get; set; }
        public bool ShowPrimaryActionButton { get; set; } = true;
        public bool ShowSecondaryActionButton { get; set; } = true;
        public bool ShowThirdActionButton { get; set; }
        public bool ShowHelpButton { get; set; }
        public bool ShouldShowFooter { get; set; } = true;
        public bool EnableEscapeKey { get; set; } = true;
        public bool EnablePrimaryButtonAsDefault { get; set; } = true;

        public string PrimaryButtonAutomationID { get; set; }
        public string ReusableDialogAutomationID { get; set; }

        public ResizeMode Resizeable { get; set; } = ResizeMode.NoResize;
        public Thickness Margin { get; set; }
        public double MinimumWidth { get; set; }
        public double MinimumHeight { get; set; }
        public double FooterHeight { get; set; }
        public double MinimumButtonWidth { get; set; }
        public double BlurRadiusAmount { get; set; }
        public double FontSize { get; set; }
        public double BorderThickness { get; set; }

        /// <summary>
        /// True after the primary button, false after the secondary one, null while no button
        /// was clicked.
        /// </summary>
        public bool? DialogResult
        {
            get => _dialogResult;
            set => SetProperty(ref _dialogResult, value);
        }

        /// <summary>
        /// Set before the handler runs, so an overriding handler can read it; it stays None while
        /// no button command has run.
        /// </summary>
        public ReusableDialogButtonType ButtonClicked { get; private set; } = ReusableDialogButtonType.None;
        #endregion

        #region Public Methods
        /// <summary>
        /// Asked before the dialog closes; false keeps it open.
        /// </summary>
        public virtual bool CanClose() => true;
        #endregion

        #region Protected Methods
        protected virtual bool PrimaryButtonCanClick() => true;

        protected virtual bool SecondaryButtonCanClick() => true;

        /// <summary>
        /// An override that skips the base call leaves DialogResult as it was.
        /// </summary>
        protected virtual void PrimaryButtonHandler()
        {
            DialogResult = true;
        }

        protected virtual void SecondaryButtonHandler()
        {
            DialogResult = false;
        }

        /// <summary>
        /// The third button reports false just like the secondary one, so only ButtonClicked tells
        /// the two apart.
        /// </summary>
        protected virtual void ThirdButtonHandler()
        {
            DialogResult = false;
        }

        /// <summary>
        /// Empty by default, so the help button does nothing unless a derived class overrides this.
        /// </summary>
        protected virtual void ShowHelp()
        {
        }
        #endregion

        #region Private Methods
        private void OnPrimaryButton()
        {
            // Assigned before the handler, so the value is in place even if the handler throws.
            ButtonClicked = ReusableDialogButtonType.PrimaryButton;
            PrimaryButtonHandler();
        }

        private void OnSecondaryButton()
        {
            ButtonClicked = ReusableDialogButtonType.SecondaryButton;
            SecondaryButtonHandler();
        }

        private void OnThirdButton()
        {
            ButtonClicked = ReusableDialogButtonType.ThirdButton;
            ThirdButtonHandler();
        }
        #endregion
    }
}
