/*
 * Code-behind for the WPF sign-in and licensing window. It shows at most one child of ViewsGrid,
 * chosen from the IdentityViewModel's CurrentViewState, and chooses again whenever the DataContext
 * or that state changes. Callers push sign-in and trial data through Update and UpdateTrial, which
 * write into the view model's profile and purchase sub-models. Routed command handlers close the
 * window with a ModalResult of Canceled or Closed, step back out of key entry, or forward to view
 * model commands. A one-second dispatcher timer makes WPF re-query command enablement until the
 * window starts closing.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Interfaces.Window;
using CommonManagedRes;
using Identity.Product.UI.Controls.Views;
using Identity.Product.UI.ViewModel;
using ObsaDex.Win32;
using UI.ViewModel;
using WPFCommonControls;
using WPFCommonControls.Converters;
using WPFCommonViewModel.ViewModel;
using WinWindowInteropHelper = System.Windows.Interop.WindowInteropHelper;

namespace Identity.Product.UI.Windows;

/// <summary>
///     Interaction logic for IdentityWindow.xaml
/// </summary>
public partial class IdentityWindow : Window, IIdentity
{
    /// <summary>
    /// Stored as a dependency property that defaults to Undefined; in this class only
    /// CancelCommandExecute and CloseImpl change it.
    /// </summary>
    public static readonly DependencyProperty ModalResultProperty
        = DependencyProperty.Register("ModalResult", typeof(Outcome), typeof(IdentityWindow), new PropertyMetadata(Outcome.Undefined));

    public IdentityWindow()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
        // If the DataContext is not yet an IdentityViewModel, this collapses every view; later
        // changes arrive through OnDataContextChanged.
        ShowViewOfCurrentState();
        // Skipped in design mode, where no timer is started.
        StartCommandBindingRefreshTimer();

        _ = IdentityProductSDK.TemporaryTestString;
        var devTest = new BoolAndConverter();
    }

    public IntPtr ParentHwnd
    {
        get => _parentHwnd;
        // Unlike the other windows here, a rejected handle is not stored, so the getter reports
        // only an owner that was actually applied.
        set
        {
            if (_parentHwnd == value)
                return; // new setting same as existing

            if (IsVisible) return; // can't reassign

            if (!User32.IsWindow(value))
                return; // non-window handle
            try
            {
                // The handle is stored only after the Owner assignment succeeds; if that
                // assignment throws InvalidOperationException, the previous value stays.
                var windowInteropHelper = new WinWindowInteropHelper(this);
                windowInteropHelper.Owner = value;
                _parentHwnd = value;
            }
            catch (InvalidOperationException)
            {
            }
        }
    }

    public ViewModelBase ViewModel
    {
        get => (ViewModelBase)DataContext;
        set => DataContext = value;
    }

    public Outcome ModalResult
    {
        get => (Outcome)GetValue(ModalResultProperty);
        set => SetValue(ModalResultProperty, value);
    }

    public bool ShowModal()
    {
        return ShowDialog().GetValueOrDefault();
    }

    public void ShowModeless()
    {
        Show();
    }

    public void Shutdown()
    {
        Close();
    }

    event EventHandler IWindow.Closed
    {
        add => Closed += value;
        remove => Closed -= value;
    }

    public void InvokeOnMainThread(Action action)
    {
        Dispatcher.BeginInvoke(action);
    }

    public void Update(bool signedIn, bool trialExpired, string displayName, string email, string pictureUrl)
    {
        // This is a direct cast, so a DataContext of another type throws InvalidCastException, and
        // a null one fails on the next line.
        var viewModel = (IdentityViewModel)ViewModel;
        viewModel.SignedIn = signedIn;
        // UpdateTrial writes TrialExpired as well, so whichever of the two runs last decides its
        // value.
        viewModel.PurchaseVm.TrialExpired = trialExpired;
        viewModel.ProfileVm.Update(signedIn, displayName, email, pictureUrl);
    }

    public void UpdateTrial(int trialLength, int trialDaysLeft, bool trialIsExtended, bool trialExpired)
    {
        // Copies the four trial values onto the purchase sub-model; for example, UpdateTrial(30,
        // 5, false, false) leaves DaysRemaining at 5 of a TrialLength of 30, not extended and not
        // expired.
        var max = (IdentityViewModel)ViewModel;
        max.PurchaseVm.TrialLength = trialLength;
        max.PurchaseVm.DaysRemaining = trialDaysLeft;
        max.PurchaseVm.IsExtendedTrial = trialIsExtended;
        max.PurchaseVm.TrialExpired = trialExpired;
    }


    /// <summary>
    /// Follows the view model's state: a new view model, and each change of its current state,
    /// shows the view of that state.
    /// </summary>
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Unhooking the old model first stops a replaced view model from still switching views in
        // this window.
        if (e.OldValue is IdentityViewModel oldViewModel) oldViewModel.PropertyChanged -= OnViewModelPropertyChanged;
        if (e.NewValue is IdentityViewModel newViewModel) newViewModel.PropertyChanged += OnViewModelPropertyChanged;
        ShowViewOfCurrentState();
    }

    /// <summary>
    /// The controller may change the state off the UI thread, so the view is switched on it.
    /// </summary>
    private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Changes to any other property are ignored here.
        if (e.PropertyName == nameof(IdentityViewModel.CurrentViewState)) InvokeOnMainThread(ShowViewOfCurrentState);
    }

    private void ShowViewOfCurrentState()
    {
        // A null view, from a DataContext that is not an IdentityViewModel or from a state with no
        // mapped view, collapses every child.
        var view = DataContext is IdentityViewModel viewModel ? ViewOf(viewModel.CurrentViewState) : null;
        foreach (UIElement child in ViewsGrid.Children)
        {
            // Children are compared by reference, so only the matching control is visible; for
            // example, a state whose content type is Expired shows ExpiredViewControl and
            // collapses all the others.
            child.Visibility = child == view ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>
    /// The view of the state's content type; the licence retry view, and the waiting view while a
    /// browser sign-in runs, for the states that have no content type; none for any other state.
    /// </summary>
    private UIElement? ViewOf(LicensingUIViewStates.ViewState viewState) => IdentityViewModel.ContentTypeOf(viewState) switch
    {
        ContentType.Welcome => WelcomeViewControl,
        ContentType.SignedInWelcome => SignedInWelcomeViewControl,
        ContentType.ContinueTrial => ContinueTrialViewControl,
        ContentType.EnterKey => EnterKeyViewControl,
        ContentType.Registration => RegistrationViewControl,
        ContentType.Expired => ExpiredViewControl,
        ContentType.TrialEnded => TrialEndedViewControl,
        ContentType.WaitingForLicense => WaitingForLicenseViewControl,
        ContentType.LeaseExpired or ContentType.LeaseExpiredNoInternet => LeaseExpiredViewControl,
        ContentType.SubscriptionExpired => SubscriptionExpiredViewControl,
        ContentType.SubscriptionExpiredPassive => SubscriptionExpiredPassiveViewControl,
        ContentType.OfflineActivationKeyInput => OfflineActivationKeyInputViewControl,
        ContentType.TokenIssuerUnreachable => TokenIssuerUnreachableViewControl,
        _ => viewState switch
        {
            LicensingUIViewStates.ViewState.LicenseRetry => LicenseRetryViewControl,
            LicensingUIViewStates.ViewState.PromptForLoginWindow or LicensingUIViewStates.ViewState.WaitingForSignInWindow => WaitingViewControl,
            _ => null,
        },
    };

    private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            // Escape raises CancelCommand instead of calling Close directly, so whatever handles
            // that command decides the outcome.
            IdentityWindowCommands.CancelCommand.Execute(null);
        }
    }

    private void Window_OnMouseDown(object sender, MouseButtonEventArgs e)
    {
        if (e.ChangedButton == MouseButton.Left) DragMove();
    }

    private void Window_OnClosing(object sender, CancelEventArgs e)
    {
        // The timer stops as soon as closing begins, so no further requery ticks run.
        StopCommandBindingRefreshTimer();
        // Clearing the bindings means none of this window's command handlers run once it is
        // closing.
        CommandBindings.Clear();
    }

    private void StartCommandBindingRefreshTimer()
    {
        if (DesignerProperties.GetIsInDesignMode(this)) return;
        _commandBindingRefreshTimer = new DispatcherTimer();
        _commandBindingRefreshTimer.Tick += OnCommandBindingRefreshTimer_Tick;
        // One second, so CanExecute states are re-queried at that pace even when no input arrives.
        _commandBindingRefreshTimer.Interval = new TimeSpan(0, 0, 1);
        _commandBindingRefreshTimer.Start();
    }

    private void StopCommandBindingRefreshTimer()
    {
        // The timer is null after a stop or in design mode, so a repeated call does nothing.
        if (_commandBindingRefreshTimer == null) return;
        _commandBindingRefreshTimer.Stop();
        _commandBindingRefreshTimer = null;
    }

    private static void OnCommandBindingRefreshTimer_Tick(object? sender, EventArgs e)
    {
        // This makes WPF call CanExecute again, which lets AllCommandsDoneExecuting notice that an
        // unlock has finished without waiting for user input.
        CommandManager.InvalidateRequerySuggested();
    }

    private void CancelCommandExecute(object sender, ExecutedRoutedEventArgs e)
    {
        // Canceled is kept distinct from the Closed result that CloseImpl sets on the close and
        // cancel-key paths.
        ModalResult = Outcome.Canceled;
        Close();
    }

    private void CloseCommandExecute(object sender, ExecutedRoutedEventArgs e)
    {
        CloseImpl();
    }

    private void CloseImpl()
    {
        ModalResult = Outcome.Closed;
        Close();
    }

    private void CancelKeyCommandExecute(object sender, ExecutedRoutedEventArgs e)
    {
        var viewModel = (IdentityViewModel)ViewModel;
        // Steps back to PriorViewState only when key entry was reached from another state; a
        // window that opened on key entry has nothing to go back to, so it closes with Closed.
        if (viewModel.CurrentViewState == global::UI.ViewModel.LicensingUIViewStates.ViewState.EnterKeyViewState &&
            viewModel.InitialViewState != global::UI.ViewModel.LicensingUIViewStates.ViewState.EnterKeyViewState)
        {
            // The older-keys flag is reset before leaving, so it is not still set the next time
            // key entry is shown.
            viewModel.OnlyFoundOlderKeys = false;
            viewModel.CurrentViewState = viewModel.PriorViewState;
        }
        else
        {
            CloseImpl();
        }
    }

    /// <summary>
    /// This handler and the three below pass the window itself to the view model's command of the
    /// same name, without first checking CanExecute.
    /// </summary>
    private void NeedHelpExecute(object sender, ExecutedRoutedEventArgs e)
    {
        ((IdentityViewModel)ViewModel).NeedHelpCommand.Execute(this);
    }

    private void LeaseExpiredNeedHelpExecute(object sender, ExecutedRoutedEventArgs e)
    {
        ((IdentityViewModel)ViewModel).LeaseExpiredNeedHelpCommand.Execute(this);
    }

    private void FindYourSoftwareKeyExecute(object sender, ExecutedRoutedEventArgs e)
    {
        ((IdentityViewModel)ViewModel).FindYourSoftwareKeyCommand.Execute(this);
    }

    /// <summary>
    /// Its event args are nullable, unlike the others, and the body never reads them.
    /// </summary>
    private void TutorialExecute(object sender, ExecutedRoutedEventArgs? e)
    {
        ((IdentityViewModel)ViewModel).TutorialCommand.Execute(this);
    }

    private void InternalAnchorCommandExecute(object sender, ExecutedRoutedEventArgs e)
    {
        var viewModel = (IdentityViewModel)ViewModel;
        // The parameter must be a string or null; any other type throws InvalidCastException.
        // Anchors are matched exactly and case-sensitively, and an anchor that matches nothing
        // does nothing.
        var anchor = (string)e.Parameter;
        // For example, #BuyCommand runs ProductVm.BuyCommand only if it can execute, while
        // #EnterKeyCommand sets the state directly with no check.
        if (anchor == NeverTranslateNS.NeverTranslateClass.NeverTranslate("#BuyCommand"))
        {
            if (viewModel.ProductVm.BuyCommand.CanExecute(null)) viewModel.ProductVm.BuyCommand.Execute(null);
        }
        else if (anchor == NeverTranslateNS.NeverTranslateClass.NeverTranslate("#EnterKeyCommand"))
        {
            viewModel.CurrentViewState = global::UI.ViewModel.LicensingUIViewStates.ViewState.EnterKeyViewState;
        }
        else if (anchor == NeverTranslateNS.NeverTranslateClass.NeverTranslate("#TutorialCommand"))
        {
            if (viewModel.TutorialCommand.CanExecute(null)) viewModel.TutorialCommand.Execute(null);
        }
        else if (anchor == NeverTranslateNS.NeverTranslateClass.NeverTranslate("#FindYourSoftwareKeyCommand"))
        {
            if (viewModel.FindYourSoftwareKeyCommand.CanExecute(null)) viewModel.FindYourSoftwareKeyCommand.Execute(null);
        }
        else if (anchor == NeverTranslateNS.NeverTranslateClass.NeverTranslate("#EnterUnlockKeyCommand"))
        {
            if (viewModel.EnterUnlockKeyCommand.CanExecute(null)) viewModel.EnterUnlockKeyCommand.Execute(null);
        }
        else if (anchor == NeverTranslateNS.NeverTranslateClass.NeverTranslate("#SignInOrSwitchAccountsCommand"))
        {
            if (viewModel.SignInOrSwitchAccountsCommand.CanExecute(null)) viewModel.SignInOrSwitchAccountsCommand.Execute(null);
        }
        else if (anchor == NeverTranslateNS.NeverTranslateClass.NeverTranslate("#ViewAccountCommand"))
        {
            if (viewModel.ViewAccountCommand.CanExecute(null)) viewModel.ViewAccountCommand.Execute(null);
        }
        else if (anchor == NeverTranslateNS.NeverTranslateClass.NeverTranslate("#SubscriptionExpiredLearnMoreCommand"))
        {
            if (viewModel.SubscriptionExpiredLearnMoreCommand.CanExecute(null)) viewModel.SubscriptionExpiredLearnMoreCommand.Execute(null);
        }
    }

    private void CanAlwaysExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
        e.Handled = true;
    }

    private void AllCommandsDoneExecuting(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = false; // this needs to be set to false if the enter key view is visible and it's currently unlocking
        if (EnterKeyViewControl?.DataContext != null)
        {
            var context = EnterKeyViewControl.DataContext as IdentityViewModel;
            // With the lifted operators, a context that is not an IdentityViewModel yields null
            // and then false, so the commands stay disabled; otherwise they are enabled exactly
            // when the unlock command is not running.
            e.CanExecute = !context?.UnlockCommand.Execution.IsRunning ?? false;
        }

        e.Handled = true;
    }

    public void BringToFront()
    {
        // Restores a minimized or maximized window first. Switching Topmost on and back off then
        // raises the window above others without leaving it pinned there.
        WindowState = WindowState.Normal;
        Activate();
        Topmost = true;
        Topmost = false;
        Focus();
    }

    private IntPtr _parentHwnd;
    /// <summary>
    /// Null before the timer starts, in design mode, and after StopCommandBindingRefreshTimer.
    /// </summary>
    private DispatcherTimer? _commandBindingRefreshTimer;
}
