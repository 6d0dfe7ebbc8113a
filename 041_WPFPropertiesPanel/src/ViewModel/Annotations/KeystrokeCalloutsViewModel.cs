/*
 * Backs the keystroke callout section of a properties panel. The list of callout shapes is built
 * lazily from the keystroke annotations: only those whose file name has a legacy shape mapping are
 * kept. Setting SelectedCallout or Keystrokes forwards the change to the properties panel. The
 * revert commands call either the panel or the property reverter.
 * UpdateKeystrokeCalloutSectionProperties loads state from event args through those same setters,
 * so any value that differs is also pushed back to the panel.
 */
namespace WPFPropertiesPanel.ViewModel.Annotations
{
	using System;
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
	using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;
	using ICalloutSelectionStateViewModel = WPFPropertiesPanel.Annotations.ICalloutSelectionStateViewModel;
	using KeystrokeCalloutEventArgs = WPFCommonFiles.KeystrokeCalloutEventArgs;
	using CalloutType = InteropDependencies.Annotations.CalloutType;
	using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

	public class KeystrokeCalloutsViewModel : ViewModelBase
	{
		/// <summary>
		/// Built once, on the first read of KeystrokeCallouts, by OnLoadKeystrokeCallouts.
		/// </summary>
		private readonly Lazy<List<CalloutShapeComboBoxItem>> _keystrokeCallouts;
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

		public KeystrokeCalloutsViewModel(
			IPropertiesPanel propertiesPanel,
			IPropertyReverter propertyReverter,
			IPresetableAnnotationViewModel presetableAnnotationViewModel,
			ICalloutSelectionStateViewModel calloutSelectionStateViewModel)
		{
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			_propertyReverter = propertyReverter ?? throw new ArgumentNullException(nameof(propertyReverter));
			PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
			CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
			_keystrokeCallouts = new Lazy<List<CalloutShapeComboBoxItem>>(OnLoadKeystrokeCallouts);
		}

		public List<CalloutShapeComboBoxItem> KeystrokeCallouts => _keystrokeCallouts.Value;

		private List<CalloutShapeComboBoxItem> OnLoadKeystrokeCallouts()
		{
			List<CalloutShapeComboBoxItem> calloutList = new List<CalloutShapeComboBoxItem>();

			foreach (AnnotationData annotation in AnnotationCollections.KeystrokeCallouts)
			{
				// Annotations with no entry in the file-to-shape map are skipped, so the combo
				// list can hold fewer items than the source collection.
				if (CalloutConverter.LegacyCalloutFileToShapeMap.TryGetValue(annotation.FileName, out string calloutShape))
				{
					calloutList.Add(new CalloutShapeComboBoxItem(annotation.FileName, calloutShape, annotation.Type));
				}
			}

			return calloutList;
		}

		public CalloutShapeComboBoxItem SelectedCallout
		{
			get => _selectedCallout;
			set
			{
				// The panel is told only when SetProperty reports a change, the new item is
				// non-null, and its shape maps back to a file name. Clearing the selection to null
				// updates the field but sends nothing to the panel.
				if (SetProperty(ref _selectedCallout, value) &&
					_selectedCallout != null &&
					CalloutConverter.LegacyCalloutShapeToFileMap.TryGetValue(_selectedCallout.CalloutShape, out string itemName))
				{
					_propertiesPanel.ChangeCalloutType(CalloutType.Keystroke, itemName, _selectedCallout.Type);
				}
			}
		}

		public bool IsKeystrokeCalloutShapeRevertable
		{
			get => _isKeystrokeCalloutShapeRevertable;
			set => SetProperty(ref _isKeystrokeCalloutShapeRevertable, value);
		}

		/// <summary>
		/// The command is created on first read and cached in the field, so later reads return the
		/// same instance.
		/// </summary>
		public ICommand RevertShapeCommand => _revertShapeCommand ?? (_revertShapeCommand = new RelayCommand(() =>
		{
			_propertiesPanel.RevertCalloutShape(CalloutType.Keystroke);
		}));

		public string Keystrokes
		{
			get => _keystrokes;
			set
			{
				// The text goes to the panel's Text property only when SetProperty reports a
				// change; setting the same string again sends nothing.
				if (SetProperty(ref _keystrokes, value))
				{
					_propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.Keystroke, PropertyType.Text, _keystrokes);
				}
			}
		}

		public ICommand RevertKeystrokeCommand => _revertKeystrokeCommand ?? (_revertKeystrokeCommand = new RelayCommand(() =>
		{
			_propertyReverter.RevertCalloutProperty(PropertyType.Text, CalloutType.Keystroke);
		}));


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

		public void UpdateKeystrokeCalloutSectionProperties(KeystrokeCalloutEventArgs args)
		{
			// NoKey clears the selection. Otherwise the first item whose file name maps to the
			// event's key style is chosen, and FirstOrDefault yields null when none match. Because
			// this assignment goes through the setter, it can call ChangeCalloutType.
			SelectedCallout = args.KeyStyle == KeystrokeStyle.NoKey ? null :
				KeystrokeCallouts.FirstOrDefault(x => CalloutConverter.FilenametoKeystyleMap[x.CalloutFileName] == args.KeyStyle);

			// With NoKey the box shows an empty string rather than args.Key. A different value is
			// forwarded to the panel through the Keystrokes setter.
			Keystrokes = args.KeyStyle == KeystrokeStyle.NoKey ? string.Empty : args.Key;

			IsKeystrokeCalloutShapeRevertable = args.IsShapeRevertable;
			IsKeystrokeCalloutKeyRevertable = args.IsKeyRevertable;
			// The section-wide revert flag is true when either the key or the shape can be
			// reverted. For example, a revertable key with an unrevertable shape gives true.
			IsKeystrokeCalloutRevertable = args.IsKeyRevertable || args.IsShapeRevertable;
		}

		public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
		public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }
	}
}
