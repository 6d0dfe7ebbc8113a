/*
 * Backs the callout text section of the properties panel. UpdateTextProperties and
 * UpdateAutoRotateAndResizeProperties copy incoming event data into bindable properties. The three
 * nullable toggle setters pass non-null changed values on to the properties panel, so values
 * arriving through the update methods are also sent back whenever they differ. Each per-setting
 * revertable flag also raises a change notice for the combined IsCalloutTextSectionRevertable.
 * RevertCalloutTextCommand asks the panel to revert, using a list of property types and a setter
 * from the injected provider.
 */
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Theming.Colors;
using Theming.PickerControl;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Annotations;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel.Text;
using ICommand = System.Windows.Input.ICommand;
using RemixCalloutEventArgs = WPFCommonFiles.RemixCalloutEventArgs;
using TextUpdateEventArgs = WPFCommonFiles.TextUpdateEventArgs;

namespace WPFPropertiesPanel.ViewModel
{
    public class CalloutTextViewModel : BindableBase, ICalloutTextViewModel, IControlCommandCombinerProvider
    {
        readonly IPropertiesPanel _propertiesPanel;
        readonly IGetPropertySetterProvider _getPropertySetterProvider;
        /// <summary>
        /// Nullable toggles can hold null. A null value is stored and notified, but the setters
        /// never pass it to the panel.
        /// </summary>
        bool? _autoRotateText;
        bool _isAutoRotateTextRevertable;
        bool? _enableFontLigatures;
        bool _isEnableFontLigaturesRevertable;
        bool? _autoResizeText;
        bool _isAutoResizeTextRevertable;
        bool _isCalloutTextRevertable;
        ICommand _revertCalloutTextCommand;
        bool _hasAutoRotateText;

        public InteropDependencies.Project.IControlCommandCombiner ControlCommandCombiner { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IHeaderTitleViewModel HeaderTitleViewModel { get; }
        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
        public IThemePickerViewModel CalloutPropertiesPanelThemePickerViewModel { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }
        public ITextViewModel TextViewModel { get; }

        /// <summary>
        /// Every dependency is required, and a null one throws ArgumentNullException. The theme
        /// picker factory is not stored: it is used once here to create the callout theme picker.
        /// </summary>
        public CalloutTextViewModel(ITimelineSelectionState timelineSelectionState, IPropertiesPanel propertiesPanel, InteropDependencies.Project.IControlCommandCombiner controlCommandCombiner,
            IHeaderTitleViewModel headerTitleViewModel, ICalloutSelectionStateViewModel calloutSelectionStateViewModel, IThemePickerFactory themePickerFactory, IThemeColorPaletteFactory themeColorPaletteFactory,
            IPresetableAnnotationViewModel presetableAnnotationViewModel, ITextViewModel textViewModel, IGetPropertySetterProvider getPropertySetter)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            HeaderTitleViewModel = headerTitleViewModel ?? throw new ArgumentNullException(nameof(headerTitleViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
            TextViewModel = textViewModel ?? throw new ArgumentNullException(nameof(textViewModel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));

            if (themePickerFactory == null) throw new ArgumentNullException(nameof(themePickerFactory));
            CalloutPropertiesPanelThemePickerViewModel = themePickerFactory.CreateCalloutThemePicker();
        }

        public bool? AutoRotateText
        {
            get => _autoRotateText;
            set
            {
                // This does the same job as SetProperty, done by hand. An unchanged value returns
                // early, so the panel is not called and no notice is raised. A changed value
                // reaches the panel before the binding is notified.
                if (_autoRotateText == value) return;
                _autoRotateText = value;
                if (_autoRotateText != null) _propertiesPanel.ChangeAutoRotateText(_autoRotateText.Value);

                RaisePropertyChanged();
            }
        }
        public bool IsAutoRotateTextRevertable
        {
            get => _isAutoRotateTextRevertable;
            set
            {
                if (SetProperty(ref _isAutoRotateTextRevertable, value))
                {
                    RaisePropertyChanged(nameof(IsCalloutTextSectionRevertable));
                }
            }
        }

        public bool? EnableFontLigatures
        {
            get => _enableFontLigatures;
            set
            {
                // Only a real change that is non-null reaches the panel. Setting the same value
                // again does nothing.
                if (SetProperty(ref _enableFontLigatures, value))
                {
                    if (_enableFontLigatures != null) _propertiesPanel.ChangeEnableFontLigatures(_enableFontLigatures.Value);
                }
            }
        }

        public bool IsEnableFontLigaturesRevertable
        {
            get => _isEnableFontLigaturesRevertable;
            set
            {
                if (SetProperty(ref _isEnableFontLigaturesRevertable, value))
                {
                    RaisePropertyChanged(nameof(IsCalloutTextSectionRevertable));
                }
            }
        }

        public bool? AutoResizeText
        {
            get => _autoResizeText;
            set
            {
                if (SetProperty(ref _autoResizeText, value))
                {
                    // Unlike the other two toggles, this one also checks _propertiesPanel.IsReady.
                    // If the panel is not ready, the new value is still stored and notified but
                    // the panel is not told about it.
                    if (_propertiesPanel.IsReady && value != null) _propertiesPanel.ChangeAutoResizeText(value.Value);
                }
            }
        }

        public bool IsAutoResizeTextRevertable
        {
            get => _isAutoResizeTextRevertable;
            set
            {
                if (SetProperty(ref _isAutoResizeTextRevertable, value))
                {
                    RaisePropertyChanged(nameof(IsCalloutTextSectionRevertable));
                }
            }
        }

        /// <summary>
        /// This is computed from four flags and has no backing field. Each flag's setter must raise
        /// a notice for this name, or the binding would go stale.
        /// </summary>
        public bool IsCalloutTextSectionRevertable => IsCalloutTextRevertable || IsAutoRotateTextRevertable ||
                                                      IsAutoResizeTextRevertable || IsEnableFontLigaturesRevertable;

        public bool IsCalloutTextRevertable
        {
            get => _isCalloutTextRevertable;
            set
            {
                // Unlike the other revertable flags, this raises the combined notice even when the
                // value did not change.
                SetProperty(ref _isCalloutTextRevertable, value);
                RaisePropertyChanged(nameof(IsCalloutTextSectionRevertable));
            }
        }

        /// <summary>
        /// The command is created on first access and then reused. Its CanExecute always returns
        /// true, so the button is never disabled by the command itself.
        /// </summary>
        public ICommand RevertCalloutTextCommand => _revertCalloutTextCommand ??
         (_revertCalloutTextCommand = new DelegateCommand(() => { RevertCalloutText(); }, () => true));

        /// <summary>
        /// The panel is always called. When IsCalloutTextRevertable is false, the list it receives
        /// is empty, even if one of the toggle flags is revertable.
        /// </summary>
        void RevertCalloutText()
        {
            var propertyTypes = new List<PropertyType>();
            if (IsCalloutTextRevertable)
            {
                // The text stroke property types are the only types this method ever adds.
                propertyTypes.AddRange(PropertyComponentsProvider.TextStrokePropertyTypes);
            }

            _propertiesPanel.RevertCalloutText(propertyTypes, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public bool HasAutoRotateText
        {
            get => _hasAutoRotateText;
            set => SetProperty(ref _hasAutoRotateText, value);
        }

        /// <summary>
        /// The text sub-view-model is updated before the revertable flag. The theme picker is
        /// refreshed only when it is the concrete PropertiesPanelThemePickerViewModel type; any
        /// other picker implementation is left alone.
        /// </summary>
        public void UpdateTextProperties(TextUpdateEventArgs args)
        {
            TextViewModel.UpdateTextProperties(args);
            IsCalloutTextRevertable = args.IsRevertable;
            
            if (CalloutPropertiesPanelThemePickerViewModel is PropertiesPanelThemePickerViewModel viewModel)
            {
                viewModel.UpdateUI();
            }
        }

        /// <summary>
        /// Every value goes through its property setter. So when the incoming values differ from
        /// the current ones, change notices fire, and the panel is called for non-null toggles (for
        /// AutoResizeText, only if the panel is ready). HasAutoRotateText is set before
        /// AutoRotateText.
        /// </summary>
        public void UpdateAutoRotateAndResizeProperties(RemixCalloutEventArgs args)
        {
            EnableFontLigatures = args.EnableFontLigatures;
            IsEnableFontLigaturesRevertable = args.EnableFontLigaturesRevertable;
            HasAutoRotateText = args.HasAutoRotateText;
            AutoRotateText = args.AutoRotateText;
            IsAutoRotateTextRevertable = args.IsAutoRotateRevertable;
            AutoResizeText = args.AutoResizeText;
            IsAutoResizeTextRevertable = args.AutoResizeTextRevertable;
        }
    }
}
