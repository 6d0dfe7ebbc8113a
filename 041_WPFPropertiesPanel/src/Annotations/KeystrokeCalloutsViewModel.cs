/*
 * Exposes keystroke callout settings as bindable properties and passes each change on to the
 * properties panel. The shape list is built once, on first read. It keeps only annotations whose
 * file name maps to a shape, and a selected shape is mapped back to its file name before it is
 * sent. UpdateKeystrokeCalloutSectionProperties loads incoming state through the same setters, so
 * any value that changes there is also sent back to the panel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.Annotations;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;
using KeystrokeCalloutEventArgs = WPFCommonFiles.KeystrokeCalloutEventArgs;
using CalloutType = InteropDependencies.Annotations.CalloutType;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.Annotations
{
    public class KeystrokeCalloutsViewModel : ViewModelBase
    {
        /// <summary>
        /// Lazy, so the shape list is built only when KeystrokeCallouts is first read and is then
        /// reused.
        /// </summary>
        private readonly System.Lazy<List<CalloutShapeComboBoxItem>> _keystrokeCallouts;

        private CalloutShapeComboBoxItem _selectedCallout;
        private bool _isKeystrokeCalloutShapeRevertable;
        private ICommand _revertShapeCommand;
        private string _keystrokes;
        private ICommand _revertKeystrokeCommand;
        private bool _isKeystrokeCalloutRevertable;
        private ICommand _revertKeystrokeCalloutCommand;
        private bool _isKeystrokeCalloutKeyRevertable;
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IPropertyReverter _propertyReverter;

        /// <summary>
        /// Every dependency is required, and a null one throws ArgumentNullException. The shape
        /// list is not built here.
        /// </summary>
        public KeystrokeCalloutsViewModel(IPropertiesPanel propertiesPanel, IPropertyReverter propertyReverter, IPresetableAnnotationViewModel presetableAnnotationViewModel, ICalloutSelectionStateViewModel calloutSelectionStateViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new System.ArgumentNullException(nameof(propertiesPanel));
            _propertyReverter = propertyReverter ?? throw new System.ArgumentNullException(nameof(propertyReverter));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new System.ArgumentNullException(nameof(presetableAnnotationViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new System.ArgumentNullException(nameof(calloutSelectionStateViewModel));

            _keystrokeCallouts = new System.Lazy<List<CalloutShapeComboBoxItem>>(OnLoadKeystrokeCallouts);
        }

        public List<CalloutShapeComboBoxItem> KeystrokeCallouts => _keystrokeCallouts.Value;

        /// <summary>
        /// Turns each keystroke annotation into a combo box item. The list can be empty if no file
        /// name has a shape mapping.
        /// </summary>
        private List<CalloutShapeComboBoxItem> OnLoadKeystrokeCallouts()
        {
            List<CalloutShapeComboBoxItem> keystrokeCalloutShapeList = new List<CalloutShapeComboBoxItem>();
            foreach (AnnotationData annotationData in AnnotationCollections.KeystrokeCallouts)
            {
                // Annotations whose file name has no shape entry are dropped rather than shown
                // without a shape.
                if (CalloutConverter.LegacyCalloutFileToShapeMap.TryGetValue(annotationData.FileName, out var shape))
                {
                    keystrokeCalloutShapeList.Add(new CalloutShapeComboBoxItem(annotationData.FileName, shape, annotationData.Type));
                }
            }

            return keystrokeCalloutShapeList;
        }

        public CalloutShapeComboBoxItem SelectedCallout
        {
            get => _selectedCallout;
            set
            {
                // The panel call runs only when SetProperty reports a change, so setting the same
                // item again sends nothing. Setting null also sends nothing.
                if (SetProperty(ref _selectedCallout, value))
                {
                    if (_selectedCallout != null)
                    {
                        // The reverse lookup goes from shape back to file name. If a shape has no
                        // entry, the selection still changes but the panel is not told.
                        if (CalloutConverter.LegacyCalloutShapeToFileMap.TryGetValue(_selectedCallout.CalloutShape, out string calloutFileName))
                        {
                            _propertiesPanel.ChangeCalloutType(CalloutType.Keystroke, calloutFileName, _selectedCallout.Type);
                        }
                    }
                }
            }
        }

        public bool IsKeystrokeCalloutShapeRevertable
        {
            get => _isKeystrokeCalloutShapeRevertable;
            set => SetProperty(ref _isKeystrokeCalloutShapeRevertable, value);
        }

        /// <summary>
        /// Created on first use and cached by ??=. Shape revert goes through the panel, while key
        /// text revert goes through the property reverter.
        /// </summary>
        public ICommand RevertShapeCommand =>
            _revertShapeCommand ??= new RelayCommand(() => _propertiesPanel.RevertCalloutShape(CalloutType.Keystroke));

        public string Keystrokes
        {
            get => _keystrokes;
            set
            {
                // Each change of text is forwarded as the KeyText property of the keystroke
                // callout.
                if (SetProperty(ref _keystrokes, value))
                {
                    _propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.Keystroke, PropertyType.KeyText, _keystrokes);
                }
            }
        }

        public ICommand RevertKeystrokeCommand =>
            _revertKeystrokeCommand ??= new RelayCommand(() => _propertyReverter.RevertCalloutProperty(PropertyType.KeyText, CalloutType.Keystroke));

        public bool IsKeystrokeCalloutRevertable
        {
            get => _isKeystrokeCalloutRevertable;
            set => SetProperty(ref _isKeystrokeCalloutRevertable, value);
        }

        public bool IsKeystrokeCalloutKeyRevertable
        {
            get => _isKeystrokeCalloutKeyRevertable;
            set => SetProperty(ref _isKeystrokeCalloutKeyRevertable, value);
        }

        /// <summary>
        /// Applies the state of a selected callout. Because it assigns through the setters, changed
        /// values are also forwarded to the panel.
        /// </summary>
        public void UpdateKeystrokeCalloutSectionProperties(KeystrokeCalloutEventArgs args)
        {
            // For Block style the selection is cleared. For other styles it takes the first list
            // item whose file name maps to the incoming style, or null if none does. The indexer
            // needs every listed file name to be present in FilenametoKeystyleMap.
            SelectedCallout = args.KeyStyle == KeystrokeStyle.Block
                ? null
                : KeystrokeCallouts.FirstOrDefault(x => CalloutConverter.FilenametoKeystyleMap[x.CalloutFileName] == args.KeyStyle);

            // Block style shows empty key text, whatever args.Key holds.
            Keystrokes = args.KeyStyle == KeystrokeStyle.Block
                ? string.Empty
                : args.Key;

            IsKeystrokeCalloutShapeRevertable = args.IsShapeRevertable;
            IsKeystrokeCalloutKeyRevertable = args.IsKeyRevertable;
            // True when either part can be reverted. For example, shape revertable and key not
            // revertable gives true.
            IsKeystrokeCalloutRevertable = args.IsKeyRevertable || args.IsShapeRevertable;
        }

        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }
    }
}
