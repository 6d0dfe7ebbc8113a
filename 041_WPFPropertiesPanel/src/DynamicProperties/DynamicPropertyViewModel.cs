/*
 * Wraps one DynamicProperty for binding and passes its descriptive fields straight through. Edits
 * and reverts go to actions supplied by the owner. The Value setter writes into the wrapped
 * definition itself, so the owner's change action sees the new value on the same object. The owner
 * also sets IsRevertible.
 */
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.Model;
using InteropDependencies.Project;
using Prism.Commands;
using Prism.Mvvm;
using Theming.Colors;
using WPFCommonFiles.Interfaces;

namespace WPFPropertiesPanel.DynamicProperties
{
    public class DynamicPropertyViewModel : BindableBase, IControlCommandCombinerProvider
    {
        private readonly DynamicProperty _propertyDef;
        private readonly System.Action _changePropertyAction;
        private readonly System.Action _revertPropertyAction;
        private bool _isRevertible;
        private ICommand _revertPropertyCommand;
        
        public IControlCommandCombiner ControlCommandCombiner { get; }

        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public DynamicPropertyViewModel(DynamicProperty propertyDef, System.Action changePropertyAction, System.Action revertPropertyAction, IControlCommandCombiner controlCommandCombiner, IThemeColorPaletteFactory themeColorPaletteFactory)
        {
            _propertyDef = propertyDef ?? throw new System.ArgumentNullException(nameof(propertyDef));
            _changePropertyAction = changePropertyAction ?? throw new System.ArgumentNullException(nameof(changePropertyAction));
            _revertPropertyAction = revertPropertyAction ?? throw new System.ArgumentNullException(nameof(revertPropertyAction));
            ControlCommandCombiner = controlCommandCombiner ?? throw new System.ArgumentNullException(nameof(controlCommandCombiner));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new System.ArgumentNullException(nameof(themeColorPaletteFactory));
        }

        public string Name => _propertyDef.Name;
        public ParameterUserInterfaceType UserInterfaceType => _propertyDef.UserInterfaceType;
        public object DefaultValue => _propertyDef.DefaultValue;
        public object MinValue => _propertyDef.MinValue;
        public object MaxValue => _propertyDef.MaxValue;
        public ParameterUnitType UnitType => _propertyDef.UnitType;
        public bool IsIndeterminate => _propertyDef.IsIndeterminate;
        public bool IsRevertible
        {
            get { return _isRevertible; }
            // SetProperty raises PropertyChanged only when the flag actually changes.
            set { SetProperty(ref _isRevertible, value); }
        }
        public object Value
        {
            get => _propertyDef.Value;
            // Object.Equals compares boxed values by value, so 0.5 against 0.5 returns early,
            // while an int 1 against a double 1.0 counts as a change.
            set
            {
                // Skips the host call when the value is unchanged.
                if (Equals(_propertyDef.Value, value))
                {
                    return;
                }

                _propertyDef.Value = value;
                // The action runs before the notification; if it throws, the definition already
                // holds the new value but no PropertyChanged is raised.
                _changePropertyAction.Invoke();

                RaisePropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Created once on first read; it only calls the revert action and leaves Value untouched
        /// here.
        /// </summary>
        public ICommand RevertPropertyCommand => _revertPropertyCommand ?? (_revertPropertyCommand = new DelegateCommand(() =>
        {
            _revertPropertyAction.Invoke();
        }));
    }
}
