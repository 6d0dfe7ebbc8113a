/*
 * Backs the chroma-key section of the properties panel, translating between control values and the
 * effect's numeric model properties. Tolerance, softness, hue and defringe are shown on a 0–100
 * scale and written to the model divided by 100 as soon as they change. The color is held locally
 * and only written when CommitChromaKeyColorCommand runs, as four 0–1 channel values.
 * GetDefaultChromaKeyValues fills the defaults, which stay in model scale. Each revert-button
 * property compares the current value with its default, and the revert commands write defaults
 * through the revert setter rather than the normal one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using NeverTranslateNS;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Interfaces;
using EffectType = InteropDependencies.Effects.EffectType;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.ViewModel
{
	public class PropertiesPanelChromaKeyViewModel : ViewModelBase,IPropertiesPanelChromaKeyViewModel, IHistoryFreezerProvider
	{
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IGetPropertySetter _getPropertySetter;
		private readonly IHistoryFreezer _historyFreezer;

		private Color _chromaKeyColor;
		private bool _showChromaKeyColorSwatch = true;
		private ICommand _commitChromaKeyColorCommand;
		private double _chromaKeyTolerance;
		private double _chromaKeySoftness;
		private double _chromaKeyHue;
		private double _chromaKeyDefringe;
		private bool? _chromaKeyInvert;
		private ICommand _revertChromaKeyCommand;
		private ICommand _revertChromaKeyColorCommand;
		private ICommand _revertChromaKeyToleranceCommand;
		private ICommand _revertChromaKeySoftnessCommand;
		private ICommand _revertChromaKeyHueCommand;
		private ICommand _revertChromaKeyDefringeCommand;
		private ICommand _revertChromaKeyInvertCommand;

		/// <summary>
		/// Exposes the history freezer for IHistoryFreezerProvider; nothing in this class calls it.
		/// </summary>
		public IHistoryFreezer HistoryFreezer { get { return _historyFreezer; } }

		public PropertiesPanelChromaKeyViewModel(IEffectsInfoProvider effectsInfoProvider, IPropertiesPanel propertiesPanel, IGetPropertySetter getPropertySetter, IHistoryFreezer historyFreezer)
		{
			// All four dependencies are required.
			if (effectsInfoProvider == null || propertiesPanel == null || getPropertySetter == null || historyFreezer == null)
			{
				throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("Constructor dependencies should not be null."));
			}
			EffectsInfoProvider = effectsInfoProvider;
			_propertiesPanel = propertiesPanel;
			_getPropertySetter = getPropertySetter;
			_historyFreezer = historyFreezer;
		}

		public IEffectsInfoProvider EffectsInfoProvider { get; }

		public bool ShowChromaKeyProperties 
		{ 
			// True when the chroma key is among the selected effects, or when it is on the
			// selected media and the provider is set to show all effects on media.
			get { return _chromaKeySelected || (EffectsInfoProvider.ShowAllEffectsOnMedia && _chromaKeyOnSelectedMedia); }
		}

		/// <summary>
		/// ShowChromaKeyProperties is computed on read and raises no notification itself. Callers
		/// must therefore invoke this after the provider's selected or on-media effects change.
		/// </summary>
		public void UpdateChromaKeyState()
		{
			OnPropertyChanged("ShowChromaKeyProperties");
			OnPropertyChanged("AnyVisualPropertiesShowing");
		}

		private bool _chromaKeySelected
		{
			get { return EffectsInfoProvider.EffectsSelected.ContainsKey(EffectType.ChromaKey); }
		}

		private bool _chromaKeyOnSelectedMedia
		{
			get { return EffectsInfoProvider.EffectsOnSelectedMedia.ContainsKey(EffectType.ChromaKey); }
		}

		public Color ChromaKeyColor
		{
			get { return _chromaKeyColor; }
			set 
			{ 
				// Setting the color only updates the view and the revert-button state. Nothing
				// reaches the model until CommitChromaKeyColorCommand runs.
				if (SetProperty(ref _chromaKeyColor, value, "ChromaKeyColor"))
				{
					OnPropertyChanged("ShowChromaKeyColorRevertButton");
				}
			}
		}

		public bool ShowChromaKeyColorSwatch
		{
			get { return _showChromaKeyColorSwatch; }
			set { SetProperty(ref _showChromaKeyColorSwatch, value, "ShowChromaKeyColorSwatch"); }
		}

		private void CommitChromaKeyColor()
		{
			// Each byte channel is scaled to 0–1; for example, R = 128 becomes 128/255 ≈ 0.502.
			// All four channels go in one call through the normal, non-revert visuals setter.
			var propertyValues = new Dictionary<PropertyType, double>
			{
				{PropertyType.ChromaKeyRed, ChromaKeyColor.R/255.0},
				{PropertyType.ChromaKeyGreen, ChromaKeyColor.G/255.0},
				{PropertyType.ChromaKeyBlue, ChromaKeyColor.B/255.0},
				{PropertyType.ChromaKeyAlpha, ChromaKeyColor.A/255.0}
			};
			_propertiesPanel.ChangeEffectDoublePropertyValues(propertyValues, _getPropertySetter.GetPropertySetter(PropertyCategory.Visuals));
		}

		public ICommand CommitChromaKeyColorCommand
		{
			get { return _commitChromaKeyColorCommand ?? (_commitChromaKeyColorCommand = new RelayCommand(CommitChromaKeyColor, () => true)); }
		}

		/// <summary>
		/// The color defaults are kept in model scale, 0–1 per channel, exactly as received by
		/// GetDefaultChromaKeyValues.
		/// </summary>
		public double ChromaKeyColorRedDefault { get; set; }

		public double ChromaKeyColorGreenDefault { get; set; }

		public double ChromaKeyColorBlueDefault { get; set; }

		public double ChromaKeyColorAlphaDefault { get; set; }

		public bool ShowChromaKeyColorRevertButton
		{
			get
			{
				// Defaults are turned back into bytes with Convert.ToInt32, which rounds halves to
				// even; a default of 0.5 gives 127.5, which rounds to 128. The button shows if any
				// of the four channels differs.
				return !(ChromaKeyColor.R == Convert.ToInt32(ChromaKeyColorRedDefault * 255.0) &&
						 ChromaKeyColor.G == Convert.ToInt32(ChromaKeyColorGreenDefault * 255.0) &&
						 ChromaKeyColor.B == Convert.ToInt32(ChromaKeyColorBlueDefault * 255.0) &&
						 ChromaKeyColor.A == Convert.ToInt32(ChromaKeyColorAlphaDefault * 255.0));
			}
		}

		public double ChromaKeyTolerance
		{
			get { return _chromaKeyTolerance; }
			set
			{
				// Only a real change is forwarded, divided by 100, so 35 on the control becomes
				// 0.35 in the model. Softness, hue and defringe below follow the same pattern.
				if (SetProperty(ref _chromaKeyTolerance, value, "ChromaKeyTolerance"))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyTolerance, value / 100, _getPropertySetter.GetPropertySetter(PropertyCategory.Visuals));
					OnPropertyChanged("ShowChromaKeyToleranceRevertButton");
				}
				
			}
		}

		public double ChromaKeyToleranceDefault { get; set; }

		public bool ShowChromaKeyToleranceRevertButton
		{
			// The default is multiplied by 100 to match the control scale, so a default of 0.25 is
			// compared with 25 via ValuesCloseEnough.
			get { return !EffectsInfoProvider.ValuesCloseEnough(ChromaKeyTolerance, ChromaKeyToleranceDefault * 100, 0); }
		}
		public double ChromaKeySoftness
		{
			get { return _chromaKeySoftness; }
			set
			{
				if (SetProperty(ref _chromaKeySoftness, value, "ChromaKeySoftness"))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeySoftness, value / 100, _getPropertySetter.GetPropertySetter(PropertyCategory.Visuals));
					OnPropertyChanged("ShowChromaKeySoftnessRevertButton");
				}
			}
		}

		public double ChromaKeySoftnessDefault { get; set; }

		public bool ShowChromaKeySoftnessRevertButton
		{
			get { return !EffectsInfoProvider.ValuesCloseEnough(ChromaKeySoftness, ChromaKeySoftnessDefault * 100, 0); }
		}
		public double ChromaKeyHue
		{
			get { return _chromaKeyHue; }
			set
			{
				if (SetProperty(ref _chromaKeyHue, value, "ChromaKeyHue"))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyHue, value / 100, _getPropertySetter.GetPropertySetter(PropertyCategory.Visuals));
					OnPropertyChanged("ShowChromaKeyHueRevertButton");
				}
			}
		}

		public double ChromaKeyHueDefault { get; set; }

		public bool ShowChromaKeyHueRevertButton
		{
			get { return !EffectsInfoProvider.ValuesCloseEnough(ChromaKeyHue, ChromaKeyHueDefault * 100, 0); }
		}

		public double ChromaKeyDefringe
		{
			get { return _chromaKeyDefringe; }
			set
			{
				if (SetProperty(ref _chromaKeyDefringe, value, "ChromaKeyDefringe"))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyDefringe, value / 100, _getPropertySetter.GetPropertySetter(PropertyCategory.Visuals));
					OnPropertyChanged("ShowChromaKeyDefringeRevertButton");
				}
			}
		}

		public double ChromaKeyDefringeDefault { get; set; }

		public bool ShowChromaKeyDefringeRevertButton
		{
			get { return !EffectsInfoProvider.ValuesCloseEnough(ChromaKeyDefringe, ChromaKeyDefringeDefault * 100, 0); }
		}

		public bool? ChromaKeyInvert
		{
			get { return _chromaKeyInvert; }
			set
			{
				if (SetProperty(ref _chromaKeyInvert, value, "ChromaKeyInvert"))
				{
					// A null value is kept for display but not written to the model. True and
					// false are written as 1 and 0.
					if (_chromaKeyInvert != null)
					{
						_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyInvert, value == true ? 1 : 0, _getPropertySetter.GetPropertySetter(PropertyCategory.Visuals));
					}
					OnPropertyChanged("ShowChromaKeyInvertRevertButton");
				}
			}
		}

		public bool ChromaKeyInvertDefault { get; set; }

		public bool ShowChromaKeyInvertRevertButton
		{
			// A null value counts as differing from the default, so the button shows.
			get { return ChromaKeyInvert != ChromaKeyInvertDefault || ChromaKeyInvert == null; }
		}

		private Dictionary<PropertyType, double> ChromaKeyColorDefaultValuePairs()
		{
			return new Dictionary<PropertyType, double>
				{
					{ PropertyType.ChromaKeyRed, ChromaKeyColorRedDefault},
					{ PropertyType.ChromaKeyGreen, ChromaKeyColorGreenDefault},
					{ PropertyType.ChromaKeyBlue, ChromaKeyColorBlueDefault},
					{ PropertyType.ChromaKeyAlpha, ChromaKeyColorAlphaDefault},
				};
		}
	
		/// <summary>
		/// All nine keys must be present, or the dictionary indexer throws KeyNotFoundException.
		/// Invert is read as true for any nonzero value. This method only stores defaults and
		/// raises no notifications, so revert-button bindings update on the next value change.
		/// </summary>
		public void GetDefaultChromaKeyValues(Dictionary<PropertyType,double> defaultValues)
		{
			ChromaKeyColorRedDefault =defaultValues[PropertyType.ChromaKeyRed];
			ChromaKeyColorGreenDefault =defaultValues[PropertyType.ChromaKeyGreen];
			ChromaKeyColorBlueDefault =defaultValues[PropertyType.ChromaKeyBlue];
			ChromaKeyColorAlphaDefault =defaultValues[PropertyType.ChromaKeyAlpha];
			ChromaKeyToleranceDefault =defaultValues[PropertyType.ChromaKeyTolerance];
			ChromaKeySoftnessDefault =defaultValues[PropertyType.ChromaKeySoftness];
			ChromaKeyHueDefault =defaultValues[PropertyType.ChromaKeyHue];
			ChromaKeyDefringeDefault =defaultValues[PropertyType.ChromaKeyDefringe];
			ChromaKeyInvertDefault = defaultValues[PropertyType.ChromaKeyInvert] != 0;
		}

		/// <summary>
		/// Reverts all nine chroma-key properties in one RevertEffect call: the four color channels
		/// plus tolerance, softness, hue, defringe and invert, with invert sent as 1 or 0.
		/// </summary>
		private void RevertChromaKey()
		{
			var propertyValues = ChromaKeyColorDefaultValuePairs();
			propertyValues[PropertyType.ChromaKeyTolerance] = ChromaKeyToleranceDefault;
			propertyValues[PropertyType.ChromaKeySoftness] = ChromaKeySoftnessDefault;
			propertyValues[PropertyType.ChromaKeyHue] = ChromaKeyHueDefault;
			propertyValues[PropertyType.ChromaKeyDefringe] = ChromaKeyDefringeDefault;
			propertyValues[PropertyType.ChromaKeyInvert] = ChromaKeyInvertDefault ? 1 : 0;
			_propertiesPanel.RevertEffect(EffectType.ChromaKey, propertyValues, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.Visuals));
		}

		public ICommand RevertChromaKeyCommand
		{
			get { return _revertChromaKeyCommand ?? (_revertChromaKeyCommand = new RelayCommand(RevertChromaKey, () => true)); }
		}

		public ICommand RevertChromaKeyColorCommand
		{
			get
			{
				// This and the single-property revert commands below send the defaults as stored,
				// in model scale without the ×100 used by the controls, through the revert setter.
				// None of them assigns this view model's fields.
				return _revertChromaKeyColorCommand ?? (_revertChromaKeyColorCommand = new RelayCommand(() =>
				_propertiesPanel.ChangeEffectDoublePropertyValues(ChromaKeyColorDefaultValuePairs(), _getPropertySetter.GetRevertPropertySetter(PropertyCategory.Visuals)), () => true));
			}
		}

		public ICommand RevertChromaKeyToleranceCommand
		{
			get
			{
				return _revertChromaKeyToleranceCommand ?? (_revertChromaKeyToleranceCommand = new RelayCommand(
					() =>
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyTolerance, ChromaKeyToleranceDefault, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.Visuals)),
					() => true));
			}
		}

		public ICommand RevertChromaKeySoftnessCommand
		{
			get
			{
				return _revertChromaKeySoftnessCommand ?? (_revertChromaKeySoftnessCommand = new RelayCommand(
					() =>
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeySoftness, ChromaKeySoftnessDefault, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.Visuals)),
					() => true));
			}
		}

		public ICommand RevertChromaKeyHueCommand
		{
			get
			{
				return _revertChromaKeyHueCommand ?? (_revertChromaKeyHueCommand = new RelayCommand(
					() =>
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyHue, ChromaKeyHueDefault, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.Visuals)),
					() => true));
			}
		}

		public ICommand RevertChromaKeyDefringeCommand
		{
			get
			{
				return _revertChromaKeyDefringeCommand ?? (_revertChromaKeyDefringeCommand = new RelayCommand(
					() =>
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyDefringe, ChromaKeyDefringeDefault, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.Visuals)),
					() => true));
			}
		}

		public ICommand RevertChromaKeyInvertCommand
		{
			get
			{
				return _revertChromaKeyInvertCommand ?? (_revertChromaKeyInvertCommand = new RelayCommand(
					() =>
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyInvert, ChromaKeyInvertDefault ? 1 : 0, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.Visuals)),
					() => true));
			}
		}

		/// <summary>
		/// Returns a new list on each call, in red, green, blue, alpha order, so callers may modify
		/// it without affecting others.
		/// </summary>
		public List<PropertyType> ChromaKeyColorComponents()
		{
			return new List<PropertyType>()
			{
				PropertyType.ChromaKeyRed,
				PropertyType.ChromaKeyGreen,
				PropertyType.ChromaKeyBlue,
				PropertyType.ChromaKeyAlpha
			};
		}
	}
}
