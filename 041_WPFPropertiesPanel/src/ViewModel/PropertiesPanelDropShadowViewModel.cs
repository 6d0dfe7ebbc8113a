/*
 * Holds the drop shadow effect's editable values for a properties panel and sends each change to
 * an IPropertiesPanel, converting units on the way: angle from degrees to radians and opacity from
 * percent to a fraction. A quick direction picker is kept in step with the numeric angle and
 * offset. Changing angle or offset recomputes QuickDropShadowAngle while
 * EffectsInfoProvider.UpdatingUI is set, and picking a direction sets angle and offset unless that
 * flag is set. Revert flags and ease values come in through the Update methods.
 * UpdateDropShadowState re-raises the visibility properties after selection changes, and the
 * revert commands pass property-type lists with a revert setter to the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonControls;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Helpers;
using WPFPropertiesPanel.Interfaces;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;
using EffectType = InteropDependencies.Effects.EffectType;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.ViewModel
{
	public class PropertiesPanelDropShadowViewModel : ViewModelBase, IPropertiesPanelDropShadowViewModel, IHistoryFreezerProvider
	{
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IGetPropertySetter _getPropertySetter;
		private readonly IHistoryFreezer _historyFreezer;
		private readonly IDropShadowAngleToDirectionConverter _dropShadowAngleToDirectionConverter;

		public IEffectsInfoProvider EffectsInfoProvider { get; }

		public PropertiesPanelDropShadowViewModel(IEffectsInfoProvider effectsInfoProvider, IPropertiesPanel propertiesPanel, IGetPropertySetter getPropertySetter, IHistoryFreezer historyFreezer, IDropShadowAngleToDirectionConverter dropShadowAngleToDirectionConverter)
		{
			// Construction fails if any one dependency is null, so members use these fields
			// without null checks.
			if (effectsInfoProvider == null || propertiesPanel == null || getPropertySetter == null || historyFreezer == null || dropShadowAngleToDirectionConverter == null) {
				throw new ArgumentNullException("Constructor dependencies should not be null."._());
			}
			EffectsInfoProvider = effectsInfoProvider;
			_propertiesPanel = propertiesPanel;
			_getPropertySetter = getPropertySetter;
			_historyFreezer = historyFreezer;
			_dropShadowAngleToDirectionConverter = dropShadowAngleToDirectionConverter;
		}

		public IHistoryFreezer HistoryFreezer => _historyFreezer;

		public bool DropShadowSelected => EffectsInfoProvider.EffectsSelected.ContainsKey(EffectType.DropShadow);

		public bool DropShadowOnSelectedMedia => EffectsInfoProvider.EffectsOnSelectedMedia.ContainsKey(EffectType.DropShadow);

		/// <summary>
		/// &amp;&amp; binds before ||, so this is true when drop shadow is selected, or when it is
		/// on the selected media and ShowAllEffectsOnMedia is on.
		/// </summary>
		public bool ShowDropShadowProperties => DropShadowSelected || EffectsInfoProvider.ShowAllEffectsOnMedia && DropShadowOnSelectedMedia;

		private bool _isDropShadowAngleRevertable;
		public bool IsDropShadowAngleRevertable
		{
			get { return _isDropShadowAngleRevertable; }
			set { SetProperty(ref _isDropShadowAngleRevertable, value); }
		}

		private bool _isDropShadowOffsetRevertable;
		public bool IsDropShadowOffsetRevertable
		{
			get { return _isDropShadowOffsetRevertable; }
			set { SetProperty(ref _isDropShadowOffsetRevertable, value); }
		}

		private bool _isDropShadowColorRevertable;
		public bool IsDropShadowColorRevertable
		{
			get { return _isDropShadowColorRevertable; }
			set { SetProperty(ref _isDropShadowColorRevertable, value); }
		}

		private bool _isDropShadowOpacityRevertable;
		public bool IsDropShadowOpacityRevertable
		{
			get { return _isDropShadowOpacityRevertable; }
			set { SetProperty(ref _isDropShadowOpacityRevertable, value); }
		}

		private bool _isDropShadowBlurRevertable;
		public bool IsDropShadowBlurRevertable
		{
			get { return _isDropShadowBlurRevertable; }
			set { SetProperty(ref _isDropShadowBlurRevertable, value); }
		}

		private bool _isDropShadowEaseInRevertable;
		public bool IsDropShadowEaseInRevertable
		{
			get { return _isDropShadowEaseInRevertable; }
			set { SetProperty(ref _isDropShadowEaseInRevertable, value); }
		}

		private bool _isDropShadowEaseOutRevertable;
		public bool IsDropShadowEaseOutRevertable
		{
			get { return _isDropShadowEaseOutRevertable; }
			set { SetProperty(ref _isDropShadowEaseOutRevertable, value); }
		}

		private Direction _quickDropShadowAngle;
		public Direction QuickDropShadowAngle
		{
			get { return _quickDropShadowAngle; }
			set
			{
				// Only a real change runs ChangeQuickDropShadowAngle. When UpdateQuickDropShadowUI
				// is the one setting this, that method returns at once because UpdatingUI is true.
				if (SetProperty(ref _quickDropShadowAngle, value))
				{
					ChangeQuickDropShadowAngle(QuickDropShadowAngle);
				}
			}
		}

		private bool _showQuickDropShadowAngle;
		public bool ShowQuickDropShadowAngle
		{
			get { return _showQuickDropShadowAngle; }
			set { SetProperty(ref _showQuickDropShadowAngle, value); }
		}

		private Color _dropShadowColor = Colors.Black;
		public Color DropShadowColor
		{
			get { return _dropShadowColor; }
			set 
			{
				if (SetProperty(ref _dropShadowColor, value))
				{
					// Each byte channel becomes a value from 0 to 1 by dividing by 255.0: alpha
					// 255 gives 1.0 and 128 about 0.502. All four channels go to the panel in one
					// call.
					var changes = new Dictionary<PropertyType, double> {
						{ PropertyType.DropShadowRed, value.R / 255.0},
						{ PropertyType.DropShadowGreen, value.G / 255.0},
						{ PropertyType.DropShadowBlue, value.B / 255.0},
						{ PropertyType.DropShadowAlpha, value.A / 255.0}
					};
					_propertiesPanel.ChangeEffectDoublePropertyValues(changes, _getPropertySetter.GetPropertySetter(PropertyCategory.DropShadow));
					OnPropertyChanged("IsDropShadowColorRevertable");
				}
			}
		}

		private bool _showDropShadowColorSwatch = true;
		public bool ShowDropShadowColorSwatch
		{
			get { return _showDropShadowColorSwatch; }
			set { SetProperty(ref _showDropShadowColorSwatch, value); }
		}

		private double _dropShadowOffset;
		public double DropShadowOffset
		{
			get { return _dropShadowOffset; }
			set
			{
				if (SetProperty(ref _dropShadowOffset, value))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DropShadowOffset, value, _getPropertySetter.GetPropertySetter(PropertyCategory.DropShadow));
					// Offset 0 shows as Direction.None in the picker, so every offset change must
					// refresh the picker; the stored angle in degrees is passed.
					UpdateQuickDropShadowUI(_dropShadowAngle);
					OnPropertyChanged("IsDropShadowOffsetRevertable");
				}
			}
		}

		private double _dropShadowAngle;
		public double DropShadowAngle
		{
			get { return _dropShadowAngle; }
			set
			{
				if (SetProperty(ref _dropShadowAngle, value))
				{
					// The panel takes radians: 90 degrees is sent as 90 × π/180 ≈ 1.5708, and 180
					// as π.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DropShadowAngle, value*(Math.PI/180), _getPropertySetter.GetPropertySetter(PropertyCategory.DropShadow));
					// Moves the picker to the direction closest to the new angle; with offset 0 it
					// stays at None.
					UpdateQuickDropShadowUI(_dropShadowAngle);
					OnPropertyChanged("IsDropShadowAngleRevertable");
				}
			}
		}

		private double _dropShadowOpacity;
		public double DropShadowOpacity
		{
			get { return _dropShadowOpacity; }
			set
			{
				if (SetProperty(ref _dropShadowOpacity, value))
				{
					// Percent to fraction: 25 is sent as 0.25.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DropShadowOpacity, value/100, _getPropertySetter.GetPropertySetter(PropertyCategory.DropShadow));
					OnPropertyChanged("IsDropShadowOpacityRevertable");
				}
			}
		}

		private double _dropShadowBlur;
		public double DropShadowBlur
		{
			get { return _dropShadowBlur; }
			set
			{
				if (SetProperty(ref _dropShadowBlur, value))
				{
					// Blur, like offset, is sent unscaled.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DropShadowBlur, value, _getPropertySetter.GetPropertySetter(PropertyCategory.DropShadow));
					OnPropertyChanged("IsDropShadowBlurRevertable");
				}
			}
		}

		private double _dropShadowEaseIn;
		public double DropShadowEaseIn
		{
			get
			{
				return _dropShadowEaseIn;
			}
			set
			{
				if (SetProperty(ref _dropShadowEaseIn, value))
				{
					// Raises the revert flag's name, but the flag's value is set in
					// UpdateDropShadowEaseInOutProperties, not here.
					_propertiesPanel.ChangeEffectEaseIn(EffectType.DropShadow, _dropShadowEaseIn);
					OnPropertyChanged("IsDropShadowEaseInRevertable");
				}
			}
		}

		private double _dropShadowEaseOut;
		public double DropShadowEaseOut
		{
			get
			{
				return _dropShadowEaseOut;
			}
			set
			{
				if (SetProperty(ref _dropShadowEaseOut, value))
				{
					_propertiesPanel.ChangeEffectEaseOut(EffectType.DropShadow, _dropShadowEaseOut);
					OnPropertyChanged("IsDropShadowEaseOutRevertable");
				}
			}
		}

		/// <summary>
		/// Offset remembered when the picker is set to None and restored when a direction is picked
		/// again. It starts at 4, so a restore before any None choice gives offset 4.
		/// </summary>
		private double previousDropShadowOffsetCache = 4;

		private void ChangeQuickDropShadowAngle(Direction direction)
		{
			// Set while UpdateQuickDropShadowUI writes QuickDropShadowAngle. Without this return,
			// a picker update caused by typing an angle such as 100 would set DropShadowAngle to
			// the converter's angle for that direction, replacing the typed value.
			if (EffectsInfoProvider.UpdatingUI) { return; }

			// None with a nonzero offset hides the shadow: offset 6 is cached and the offset set
			// to 0. None with offset already 0 falls through to the last branch and asks the
			// converter for the angle of None.
			if (direction == Direction.None && DropShadowOffset != 0) {
				previousDropShadowOffsetCache = DropShadowOffset;
				DropShadowOffset = 0;
			} else if (direction == Direction.HideArrow) {
				// HideArrow only hides the picker and leaves the angle as it is.
				ShowQuickDropShadowAngle = false;
			} else {
				DropShadowAngle = _dropShadowAngleToDirectionConverter.GetAngleFromDirection(direction);
			}

			// Any direction other than None, HideArrow included, brings the shadow back when
			// offset is 0. After the trace above, picking a direction restores offset 6.
			if (direction != Direction.None && DropShadowOffset == 0) {
				DropShadowOffset = previousDropShadowOffsetCache;
			}
		}

		public void UpdateDropShadowState()
		{
			OnPropertyChanged("DropShadowSelected");
			OnPropertyChanged("DropShadowOnSelectedMedia");
			OnPropertyChanged("ShowDropShadowProperties");
			OnPropertyChanged("AnyVisualPropertiesShowing");
		}

		/// <summary>
		/// The parameter is the angle in degrees. UpdatingUI is raised around the write so
		/// ChangeQuickDropShadowAngle ignores it, then cleared to false.
		/// </summary>
		private void UpdateQuickDropShadowUI(double direction)
		{
			EffectsInfoProvider.UpdatingUI = true;
			if (DropShadowOffset == 0) {
				QuickDropShadowAngle = Direction.None;
			} else {
				QuickDropShadowAngle = _dropShadowAngleToDirectionConverter.GetClosestDirectionToAngle(direction);
			}
			EffectsInfoProvider.UpdatingUI = false;
		}

		/// <summary>
		/// Each flag is set from membership in the list, and color is revertable if any of its four
		/// channels is listed. Ease flags are not touched here.
		/// </summary>
		public void UpdateDropShadowRevertableProperties(List<PropertyType> revertableProperties)
		{
			IsDropShadowAngleRevertable = revertableProperties.Contains(PropertyType.DropShadowAngle);
			IsDropShadowOffsetRevertable = revertableProperties.Contains(PropertyType.DropShadowOffset);
			IsDropShadowColorRevertable = revertableProperties.Contains(PropertyType.DropShadowRed)
				|| revertableProperties.Contains(PropertyType.DropShadowGreen)
				|| revertableProperties.Contains(PropertyType.DropShadowBlue)
				|| revertableProperties.Contains(PropertyType.DropShadowAlpha);
			IsDropShadowOpacityRevertable = revertableProperties.Contains(PropertyType.DropShadowOpacity);
			IsDropShadowBlurRevertable = revertableProperties.Contains(PropertyType.DropShadowBlur);
		}

		/// <summary>
		/// Each value goes through its setter first, which pushes a differing value to the panel;
		/// the revert flag from args is applied afterwards and so gives the final value.
		/// </summary>
		public void UpdateDropShadowEaseInOutProperties(EaseInOutEventArgs args)
		{
			DropShadowEaseIn = args.DropShadowEaseIn;
			IsDropShadowEaseInRevertable = args.DropShadowEaseInRevertable;

			DropShadowEaseOut = args.DropShadowEaseOut;
			IsDropShadowEaseOutRevertable = args.DropShadowEaseOutRevertable;
		}

		public List<PropertyType> DropShadowColorComponents()
		{
			return new List<PropertyType> { PropertyType.DropShadowRed, PropertyType.DropShadowGreen, PropertyType.DropShadowBlue, PropertyType.DropShadowAlpha };
		}

		private void RevertDropShadow()
		{
			// Eight property types: offset, angle, opacity and blur, then R, G, B and A. Ease-in
			// and ease-out are reverted by their own commands.
			var propertyTypes = new List<PropertyType>{PropertyType.DropShadowOffset, PropertyType.DropShadowAngle, PropertyType.DropShadowOpacity, PropertyType.DropShadowBlur}
				.Concat(DropShadowColorComponents());
			_propertiesPanel.RevertEffect(EffectType.DropShadow, propertyTypes, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.DropShadow));
		}

		#region Commands

		private ICommand _revertDropShadowCommand;
		public ICommand RevertDropShadowCommand
		{
			get
			{
				// Commands are created on first read and cached, so bindings get one instance
				// each; can-execute always returns true.
				return _revertDropShadowCommand ?? (_revertDropShadowCommand = new RelayCommand(() => RevertDropShadow(), () => true));
			}
		}

		private ICommand _revertDropShadowColorCommand;
		public ICommand RevertDropShadowColorCommand
		{
			get
			{
				// Reverts the four color channels together, with the revert setter for the drop
				// shadow category.
				return _revertDropShadowColorCommand ?? (_revertDropShadowColorCommand= new RelayCommand(() => _propertiesPanel.RevertPropertyValues(DropShadowColorComponents(), _getPropertySetter.GetRevertPropertySetter(PropertyCategory.DropShadow)), () => true));
			}
		}

		private ICommand _revertDropShadowOffsetCommand;
		public ICommand RevertDropShadowOffsetCommand
		{
			get
			{
				return _revertDropShadowOffsetCommand ?? (_revertDropShadowOffsetCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.DropShadowOffset, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.DropShadow)), () => true));
			}
		}

		private ICommand _revertDropShadowAngleCommand;
		public ICommand RevertDropShadowAngleCommand
		{
			get
			{
				return _revertDropShadowAngleCommand ?? (_revertDropShadowAngleCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.DropShadowAngle, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.DropShadow)), () => true));
			}
		}

		private ICommand _revertDropShadowOpacityCommand;
		public ICommand RevertDropShadowOpacityCommand
		{
			get
			{
				return _revertDropShadowOpacityCommand ?? (_revertDropShadowOpacityCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.DropShadowOpacity, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.DropShadow)), () => true));
			}
		}

		private ICommand _revertDropShadowBlurCommand;
		public ICommand RevertDropShadowBlurCommand
		{
			get
			{
				return _revertDropShadowBlurCommand ?? (_revertDropShadowBlurCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.DropShadowBlur, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.DropShadow)), () => true));
			}
		}

		private ICommand _revertDropShadowEaseInCommand;
		public ICommand RevertDropShadowEaseInCommand
		{
			get
			{
				// Ease reverts go through dedicated panel calls keyed by effect type rather than
				// by property type.
				return _revertDropShadowEaseInCommand ?? (_revertDropShadowEaseInCommand = new RelayCommand(() => _propertiesPanel.RevertEffectEaseIn(EffectType.DropShadow), () => true));
			}
		}

		private ICommand _revertDropShadowEaseOutCommand;
		public ICommand RevertDropShadowEaseOutCommand
		{
			get
			{
				return _revertDropShadowEaseOutCommand ?? (_revertDropShadowEaseOutCommand = new RelayCommand(() => _propertiesPanel.RevertEffectEaseOut(EffectType.DropShadow), () => true));
			}
		}
		#endregion
	}
}
