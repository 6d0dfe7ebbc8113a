/*
 * Connects a ColorPicker's open and close events to a view model and a history freezer. When the
 * picker starts, it records the current color, marks the picker open and starts a control edit
 * under the freeze category read from the control at attach time. When it ends, it marks the
 * picker closed, ends that edit (cancelling it if the color is unchanged) and then asks the view
 * model to give focus back. Both handlers do nothing while no view model is bound.
 */
using InteropDependencies.Project;
using WPFCommonFiles.Interfaces;
using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media;
using WPFCommonControls;
using WPFCommonFiles.AttachedProperties;
using WPFCommonFiles.ViewModel;
using FreezeType = InteropDependencies.Project.FreezeType;

namespace WPFPropertiesPanel.AttachedBehaviors
{
	public class ColorPickerStateReporter : Behavior<ColorPicker>
	{
		public static readonly DependencyProperty ColorPickerStateViewModelProperty =
			DependencyProperty.Register(nameof(ColorPickerStateViewModel),
			typeof(IColorPickerStateViewModel), typeof(ColorPickerStateReporter));

		public static readonly DependencyProperty HistoryFreezerProperty =
			DependencyProperty.Register(nameof(HistoryFreezer),
			typeof(IHistoryFreezer), typeof(ColorPickerStateReporter));

		public IColorPickerStateViewModel ColorPickerStateViewModel
		{
			get { return (IColorPickerStateViewModel)GetValue(ColorPickerStateViewModelProperty); }
			set { SetValue(ColorPickerStateViewModelProperty, value); }
		}

		public IHistoryFreezer HistoryFreezer
		{
			get { return (IHistoryFreezer)GetValue(HistoryFreezerProperty); }
			set { SetValue(HistoryFreezerProperty, value); }
		}

		private ColorPicker _AttachedElement;
		private FreezeType _FreezeType;
		private Color _PreviousColor;

		protected override void OnAttached()
		{
			_AttachedElement = AssociatedObject;
			_AttachedElement.ColorPickerStarted += ColorPickerStarted;
			_AttachedElement.ColorPickerEnded += ColorPickerEnded;
			// The category is read only once, here, so it must already be set on the picker when
			// the behavior attaches; later changes to it are not seen.
			_FreezeType = (FreezeType)_AttachedElement.GetValue(FreezeCategory.CategoryProperty);
		}

		private void ColorPickerStarted(object sender, EventArgs e)
		{
			if (ColorPickerStateViewModel == null)
				return;

			_PreviousColor = _AttachedElement.Color;
			ColorPickerStateViewModel.IsColorPickerOpen = true;
			HistoryFreezer.StartControlEdit(_FreezeType);
		}

		private void ColorPickerEnded(object sender, EventArgs e)
		{
			if (ColorPickerStateViewModel == null)
				return;

			// Check if the color got changed
			bool anyChanges = _PreviousColor != _AttachedElement.Color;
			// The open flag is cleared before the edit ends. A color equal to the one captured in
			// ColorPickerStarted ends the edit with cancel set to true, so opening and closing
			// without picking anything records no change.
			ColorPickerStateViewModel.IsColorPickerOpen = false;
			// This must not happen after giving the focus back because it would restart the freezer seleect
			HistoryFreezer.EndControlEdit(_FreezeType, cancel: !anyChanges);
			ColorPickerStateViewModel.GiveFocusBackIfInEditingMode();
		}
	}
}
