/*
 * Key binding that wraps any command assigned to it, so that running it first closes all main
 * window menus. It reports it can run only when its optional feature switch is on and the wrapped
 * command allows it. The wrapping happens in a coercion callback registered by the static
 * constructor, so each Command value passes through OnCoerceValue before it takes effect.
 */
using System.Windows;
using System.Windows.Input;
using FeatureSwitching;
using WPFCommonFiles.Shortcuts;
using WPFCommonViewModel.Command;

namespace WPFCamtasia.UI
{
    public class CamtasiaKeyBinding : KeyBinding
    {
        public static readonly DependencyProperty CanBeDisabledProperty =
            DependencyProperty.Register(nameof(CanBeDisabled), typeof(bool), typeof(CamtasiaKeyBinding),
                new PropertyMetadata(true));
        public static readonly DependencyProperty FeatureSwitchNameProperty =
            DependencyProperty.Register(nameof(FeatureSwitchName), typeof(string), typeof(CamtasiaKeyBinding),
                                        new PropertyMetadata(string.Empty));

        /// <summary>
        /// Shared by every instance. It must be assigned before a binding with a non-empty
        /// FeatureSwitchName is asked whether it can execute, because it is dereferenced there.
        /// </summary>
        public static ICamtasiaFeatureManager CamtasiaFeatureManager { get; set; }

        static CamtasiaKeyBinding()
        {
            // The changed callback does nothing; the coercion callback is what swaps the assigned
            // command for the wrapper.
            CommandProperty.OverrideMetadata(typeof(CamtasiaKeyBinding),
                new FrameworkPropertyMetadata((_, __) => { },
                    OnCoerceValue));
        }

        public bool CanExecuteCommand(ICommand command, object parameter)
        {
            bool canExecute = true;
            if (!string.IsNullOrEmpty(FeatureSwitchName))
            {
                canExecute = CamtasiaFeatureManager.IsFeatureEnabled(FeatureSwitchName);
            }
            if (!canExecute)
            {
                return false;
            }
            return command.CanExecute(parameter);
        }

        public bool CanBeDisabled
        {
            get => (bool)GetValue(CanBeDisabledProperty);
            set => SetValue(CanBeDisabledProperty, value);
        }

        public string FeatureSwitchName
        {
            get => (string)GetValue(FeatureSwitchNameProperty);
            set => SetValue(FeatureSwitchNameProperty, value);
        }

        public ShortcutCommandID ID { get; set; }

        private static object OnCoerceValue(DependencyObject d, object baseValue)
        {
            // NotACommand and values that are not commands are returned as given, without
            // wrapping.
            if (baseValue is ICommand command &&
                command != ApplicationCommands.NotACommand)
            {
                return new RelayCommand<object>(p =>
                {
                    DismissMenuIfNecessary();
                    command.Execute(p);
                }, p => (d as CamtasiaKeyBinding).CanExecuteCommand(command, p));
            }

            return baseValue;
        }

        /// <summary>
        /// Executing from menu item makes the menu go away.
        /// Executing from hopkeys makes the menu stay but still need to execute since the menu can set
        /// the context used by the command command being executed.
        /// </summary>
        private static void DismissMenuIfNecessary()
        {
            MainWindowMenu.Instance.CloseAllMenus();
        }
    }
}
