/*
 * Holds the colorize effect's editable values for a properties panel and forwards edits to an
 * IPropertiesPanel, scaled to the ranges the panel takes. The amount, ease-in and ease-out setters
 * push a new value to the panel as soon as it changes. The color setter only stores the value; the
 * four channels are sent when ChangeColorizeColorCommand runs. Revert flags come in through
 * UpdateColorizeRevertableProperties, and visibility is computed from EffectsInfoProvider, so
 * UpdateColorizeState must be called after the effect selection changes for bindings to reread it.
 * Each revert command gives the panel property types plus a revert setter from IGetPropertySetter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Interfaces;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;
using EffectType = InteropDependencies.Effects.EffectType;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.ViewModel
{
	public class PropertiesPanelColorizeViewModel : ViewModelBase, IPropertiesPanelColorizeViewModel, IHistoryFreezerProvider
	{
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IGetPropertySetter _getPropertySetter;
		private readonly IHistoryFreezer _historyFreezer;

		public IEffectsInfoProvider EffectsInfoProvider { get; }

		public PropertiesPanelColorizeViewModel(IEffectsInfoProvider effectsInfoProvider, IPropertiesPanel propertiesPanel, IGetPropertySetter getPropertySetter, IHistoryFreezer historyFreezer)
		{
			// Construction fails if any one dependency is null, so later members use the four
			// fields and EffectsInfoProvider without checks.
			if (effectsInfoProvider == null || propertiesPanel == null || getPropertySetter == null || historyFreezer == null) {
				throw new ArgumentNullException("Constructor dependencies should not be null."._());
			}
			EffectsInfoProvider = effectsInfoProvider;
			_propertiesPanel = propertiesPanel;
			_getPropertySetter = getPropertySetter;
			_historyFreezer = historyFreezer;
		}

		/// <summary>
		/// &amp;&amp; binds before ||, so this is true when colorize is among the selected effects,
		/// or when it is on the selected media and ShowAllEffectsOnMedia is on. For example, not
		/// selected, on the media and flag off gives false.
		/// </summary>
		public bool ShowColorizeProperties => _colorizeSelected || EffectsInfoProvider.ShowAllEffectsOnMedia && _colorizeOnSelectedMedia;

		public IHistoryFreezer HistoryFreezer => _historyFreezer;

		/// <summary>
		/// Computed from the current value and the provider's default, so the ease-out setter
		/// raises this name for bindings to reread it.
		/// </summary>
		public bool ShowColorizeEaseOutRevertButton => ColorizeEaseOut != EffectsInfoProvider.EaseOutDefault;

		public bool ShowColorizeEaseInRevertButton => ColorizeEaseIn != EffectsInfoProvider.EaseInDefault;

		private bool _colorizeSelected => EffectsInfoProvider.EffectsSelected.ContainsKey(EffectType.Colorize);

		private bool _colorizeOnSelectedMedia => EffectsInfoProvider.EffectsOnSelectedMedia.ContainsKey(EffectType.Colorize);

		private bool _isColorizeColorRevertable;
		public bool IsColorizeColorRevertable
		{
			get { return _isColorizeColorRevertable; }
			set { SetProperty(ref _isColorizeColorRevertable, value); }
		}

		private bool _isColorizeAmountRevertable;
		public bool IsColorizeAmountRevertable
		{
			get { return _isColorizeAmountRevertable; }
			set { SetProperty(ref _isColorizeAmountRevertable, value); }
		}

		private Color _colorizeColor = Colors.Green;
		public Color ColorizeColor
		{
			get { return _colorizeColor; }
			set 
			{
				// Only the revert flag's name is re-raised here; the color reaches the panel when
				// ChangeColorizeColorCommand runs ChangeColorizeColor.
				if (SetProperty(ref _colorizeColor, value))
				{
					OnPropertyChanged("IsColorizeColorRevertable");
				}
			}

		}

		private bool _showColorizeColorSwatch = true;
		public bool ShowColorizeColorSwatch
		{
			get { return _showColorizeColorSwatch; }
			set { SetProperty(ref _showColorizeColorSwatch, value); }
		}

		private double _colorizeAmount;
		public double ColorizeAmount
		{
			get { return _colorizeAmount; }
			set
			{
				if (SetProperty(ref _colorizeAmount, value))
				{
					// The UI works in percent while the panel takes a fraction: 50 is sent as 0.5,
					// and 100 as 1.0.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ColorizeAmount, value/100, _getPropertySetter.GetPropertySetter(PropertyCategory.Colorize));
					OnPropertyChanged("IsColorizeAmountRevertable");
				}
			}
		}

		private double _colorizeEaseIn;
		public double ColorizeEaseIn
		{
			get
			{
				return _colorizeEaseIn;
			}
			set
			{
				if (SetProperty(ref _colorizeEaseIn, value))
				{
					// The raw value goes to the panel for the colorize effect; nothing is sent
					// when SetProperty reports no change.
					_propertiesPanel.ChangeEffectEaseIn(EffectType.Colorize, _colorizeEaseIn);
					OnPropertyChanged("ShowColorizeEaseInRevertButton");
				}
			}
		}

		private double _colorizeEaseOut;
		public double ColorizeEaseOut
		{
			get
			{
				return _colorizeEaseOut;
			}
			set
			{
				if (SetProperty(ref _colorizeEaseOut, value))
				{
					_propertiesPanel.ChangeEffectEaseOut(EffectType.Colorize, _colorizeEaseOut);
					OnPropertyChanged("ShowColorizeEaseOutRevertButton");
				}
			}
		}
		
		public void UpdateColorizeState()
		{
			OnPropertyChanged("ShowColorizeProperties");
			OnPropertyChanged("AnyVisualPropertiesShowing");
		}

		/// <summary>
		/// Each byte channel is divided by 255.0 into the range 0 to 1: R 255 gives 1.0 and 0 gives
		/// 0.0. All four channels go in one call with the colorize property setter.
		/// </summary>
		private void ChangeColorizeColor()
		{
			var changes = new Dictionary<PropertyType, double>{
				{ PropertyType.ColorizeRed,   ColorizeColor.R / 255.0},
				{ PropertyType.ColorizeGreen, ColorizeColor.G / 255.0},
				{ PropertyType.ColorizeBlue,  ColorizeColor.B / 255.0},
				{ PropertyType.ColorizeAlpha, ColorizeColor.A / 255.0}
			};
			_propertiesPanel.ChangeEffectDoublePropertyValues(changes, _getPropertySetter.GetPropertySetter(PropertyCategory.Colorize));
		}

		public void UpdateColorizeRevertableProperties(List<PropertyType> revertableProperties)
		{
			// The color counts as revertable if any one of its four channels is in the list. A
			// null list throws on the first Contains.
			IsColorizeColorRevertable = revertableProperties.Contains(PropertyType.ColorizeRed)
				|| revertableProperties.Contains(PropertyType.ColorizeGreen)
				|| revertableProperties.Contains(PropertyType.ColorizeBlue)
				|| revertableProperties.Contains(PropertyType.ColorizeAlpha);

			IsColorizeAmountRevertable = revertableProperties.Contains(PropertyType.ColorizeAmount);
		}

		/// <summary>
		/// Assigning through the setters means each value that differs is also pushed back to the
		/// panel with ChangeEffectEaseIn or ChangeEffectEaseOut, and the revert button visibility
		/// is re-raised.
		/// </summary>
		public void UpdateColorizeEaseInOutProperties(EaseInOutEventArgs args)
		{
			ColorizeEaseIn = args.ColorizeEaseIn;
			ColorizeEaseOut = args.ColorizeEaseOut;
		}

		private void RevertColorize()
		{
			// Five property types: the amount followed by the R, G, B and A channels. Ease-in and
			// ease-out are not part of this revert and have their own commands.
			var propertyTypes = new List<PropertyType>{PropertyType.ColorizeAmount}
				.Concat(ColorizeColorComponents());
			_propertiesPanel.RevertEffect(EffectType.Colorize, propertyTypes, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.Colorize));
		}

		public List<PropertyType> ColorizeColorComponents()
		{
			// Returns a new list on each call, in R, G, B, A order, so one caller's changes to it
			// do not reach another.
			return new List<PropertyType> { PropertyType.ColorizeRed, PropertyType.ColorizeGreen, PropertyType.ColorizeBlue, PropertyType.ColorizeAlpha };
		}

		#region Commands

		private ICommand _changeColorizeColorCommand;
		public ICommand ChangeColorizeColorCommand
		{
			get
			{
				// Created on first read and cached in the field, so bindings get the same command
				// instance; its can-execute always returns true.
				return _changeColorizeColorCommand ?? (_changeColorizeColorCommand = new RelayCommand(ChangeColorizeColor, () => true));
			}
		}

		private ICommand _revertColorizeCommand;
		public ICommand RevertColorizeCommand
		{
			get
			{
				return _revertColorizeCommand ?? (_revertColorizeCommand = new RelayCommand(() => RevertColorize(), () => true));
			}
		}

		private ICommand _revertColorizeColorCommand;
		public ICommand RevertColorizeColorCommand
		{
			get
			{
				// Reverts only the four color channels, using the revert setter rather than the
				// property setter used for edits.
				return _revertColorizeColorCommand ?? (_revertColorizeColorCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValues(ColorizeColorComponents(), _getPropertySetter.GetRevertPropertySetter(PropertyCategory.Colorize)), () => true));
			}
		}

		private ICommand _revertColorizeAmountCommand;
		public ICommand RevertColorizeAmountCommand
		{
			get
			{
				return _revertColorizeAmountCommand ?? (_revertColorizeAmountCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.ColorizeAmount, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.Colorize)), () => true));
			}
		}

		private ICommand _revertColorizeEaseInCommand;
		public ICommand RevertColorizeEaseInCommand
		{
			get
			{
				return _revertColorizeEaseInCommand ?? (_revertColorizeEaseInCommand = new RelayCommand(() => _propertiesPanel.RevertEffectEaseIn(EffectType.Colorize), () => true));
			}
		}

		private ICommand _revertColorizeEaseOutCommand;
		public ICommand RevertColorizeEaseOutCommand
		{
			get
			{
				return _revertColorizeEaseOutCommand ?? (_revertColorizeEaseOutCommand = new RelayCommand(() => _propertiesPanel.RevertEffectEaseOut(EffectType.Colorize), () => true));
			}
		}
		#endregion
	}
}
