/*
 * Backs the project tab of the preferences dialog. It reads the default canvas size, frame rate,
 * cursor scale and cursor elevation from the native configuration, maps them onto selectable
 * options, and hands the user's choices back as a PreferencesProjectProperties. The constructor
 * must build the dimension option list first, because finding the custom and original-size options
 * and running SetCanvasDefaultDimension all search that list. SetCanvasDefaultDimension can be
 * called again after the configuration is reloaded, and it reselects the canvas option. The
 * overrides that would alter canvas media do nothing, since these values are defaults rather than
 * an open project's canvas.
 */
namespace WPFCamtasia.Preferences
{
	using WPFElementsRes.Properties;
	using System;
	using System.Collections.ObjectModel;
	using WPFCamtasia.ViewModel;
	using System.Collections.Generic;
	using InteropDependencies.CursorElevation;
	using InteropDependencies.Project;
	using InteropDependencies.Registry;
	using System.Linq;
	using Theming.Colors;
	using ProjectSettings;
	using WPFCommonFiles.ProjectEditRate;
	using DataTypes;
	using WPFSharedFiles.Extensions;
	using WPFPropertiesPanel.ViewModel;
	using NativeConfigType = InteropDependencies.Registry.NativeConfigType;
	using ProjectDimensionType = WPFCommonFiles.DataTypes.ProjectDimensionType;
	using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
	using DimensionInfo = WPFCamtasia.ViewModel.DimensionInfo;
	using WPFCommonFiles.LoudnessNormalization;

	/**
	 * Concrete implementation of the abstract view model for the Canvas Properties
	 */
	internal class PreferencesProjectViewModel : CanvasDimensionViewModel
	{
		private readonly IEditorInterop _editorInterop;
		/// <summary>
		/// Option selected when the stored default type is OriginalSize. It is found once in the
		/// constructor and reused by every later SetCanvasDefaultDimension call.
		/// </summary>
		private readonly CanvasDimensionOption _originalRecordingDimensionOption;
		private FrameRateConversionPreference _frameRatePreference;
		private int _defaultCursorScalePercentage;
		private int _defaultStepCaptureCursorScalePercentage;
		private CursorElevationComboBoxItem _selectedCursorElevation;
		private readonly ICursorElevationGate _cursorElevationGate;

		/// <summary>
		/// Holds three entries, filled in the constructor in this order: original position in
		/// media, on top of media effects, always on top.
		/// </summary>
		public ObservableCollection<CursorElevationComboBoxItem> AvailableCursorElevations { get; private set; } =
			new ObservableCollection<CursorElevationComboBoxItem>();


		public PreferencesProjectViewModel(IEditorInterop editorInterop, IThemeColorPaletteFactory themeColorPalette, IPreferencesAutoNormalizationModifierViewModel preferencesAutoNormalizationModifierViewModel, ICursorElevationGate cursorElevationGate)
			: base(themeColorPalette, preferencesAutoNormalizationModifierViewModel, editorInterop.EditingDimensionsDlgGate.MinimumCanvasDimension, editorInterop.EditingDimensionsDlgGate.MaximumCanvasDimension, false, false)
		{
			_editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
			_cursorElevationGate = cursorElevationGate ?? throw new ArgumentNullException(nameof(cursorElevationGate));
            
			// Reset the dimension options list and initialize from the full collection
			CanvasDimensionOptions.Clear();
			// Order matters here. The options are generated first, then the custom and original
			// options are found in them, then the canvas is selected, because
			// SetCanvasDefaultDimension reads both found options.
			CanvasDimensionOptions.AddRange(GenerateCanvasDimensionOptions());

			// The one with CustomSize enum val is the custom dimension option.
			foreach (var option in CanvasDimensionOptions)
			{
				// First match wins: the break stops at the first CustomSize entry, so any later
				// CustomSize entry is never used as the custom option.
				if (option.enumVal == ProjectDimensionType.CustomSize)
				{
					CustomCanvasDimensionOption = option;
					break;
				}
			}

			// The one with original screen dimension is saved.
			foreach (var option in CanvasDimensionOptions)
			{
				if (option.enumVal == ProjectDimensionType.OriginalSize)
				{
					_originalRecordingDimensionOption = option;
					break;
				}
			}

			// Both found options must already be set before this call, because its custom and
			// original-size branches read them.
			SetCanvasDefaultDimension();

			// First throws InvalidOperationException when the stored default rate matches no entry
			// in FrameRateCollection, so the stored value has to be one of the listed rates.
			FrameRateChoice = FrameRateCollection.First(choice => choice.FrameRate == _editorInterop.GetNativeConfigIntValue(NativeConfigType.DefaultProjectRate));
			FrameRatePreference = editorInterop.GetProjectRatesGate().GetFrameRatePreference();
			HighestSupportedFrameRate = editorInterop.GetProjectRatesGate().GetHighestSupportedFrameRate();
            
			DefaultCursorScalePercentage = _editorInterop.GetNativeConfigIntValue(NativeConfigType.DefaultCursorSize);
			DefaultStepCaptureCursorScalePercentage = _editorInterop.GetNativeConfigIntValue(NativeConfigType.DefaultScreenCaptureSize);
			preferencesAutoNormalizationModifierViewModel.LoadShouldApplyNormalization();
            
			AvailableCursorElevations.Add(new CursorElevationComboBoxItem(_cursorElevationGate.GetOriginalPositionInMediaConstant(), _cursorElevationGate));
			AvailableCursorElevations.Add(new CursorElevationComboBoxItem(_cursorElevationGate.GetOnTopOfMediaEffectsConstant(), _cursorElevationGate));
			AvailableCursorElevations.Add(new CursorElevationComboBoxItem(_cursorElevationGate.GetAlwaysOnTopConstant(), _cursorElevationGate));
            
			int defaultCursorElevation = _editorInterop.GetNativeConfigIntValue(NativeConfigType.DefaultCursorElevation);
            
			// A stored elevation that matches none of the three items falls back to always on top.
			// For example, a stored integer equal to none of the three gate constants selects the
			// third item.
			if (AvailableCursorElevations.Any(elevation => elevation.ElevationNumber == defaultCursorElevation))
			{
				SelectedCursorElevation = AvailableCursorElevations.First(elevation => elevation.ElevationNumber == defaultCursorElevation);
			}
			else
			{
				SelectedCursorElevation =
					AvailableCursorElevations.First(elevation => elevation.ElevationNumber == _cursorElevationGate.GetAlwaysOnTopConstant());
			}

		}

		/// <summary>
		/// Snapshots the current selections so SaveChoices can write them. With no canvas option
		/// selected, the dimension type is written as CustomSize, and the width and height fields
		/// carry the size.
		/// </summary>
		public PreferencesProjectProperties CanvasChoicesFromUI()
		{
			return new PreferencesProjectProperties()
			{
				CanvasDefaultDimension = CanvasDimensionChoice?.enumVal ?? ProjectDimensionType.CustomSize,
				CanvasWidth = CanvasWidth,
				CanvasHeight = CanvasHeight,
				DefaultFrameRate = FrameRateChoice.FrameRate,
				FrameRatePreference = FrameRatePreference,
				DefaultCursorScalePercentage = DefaultCursorScalePercentage,
				DefaultStepCaptureCursorScalePercentage = DefaultStepCaptureCursorScalePercentage,
				CursorElevation = (int)SelectedCursorElevation.ElevationNumber
			};
		}


		/// <summary>
		/// Generates the list of all canvas dimension options.
		/// </summary>
		public ObservableCollection<CanvasDimensionOption> GenerateCanvasDimensionOptions()
		{
			// Builds one entry for each item returned for each enum value, then appends a
			// separator, the original recording size option and the custom option, in that order.
			// Those last three entries all carry a width and height of -1.
			var returnVal = new ObservableCollection<CanvasDimensionOption>();
            
			foreach (ProjectDimensionType type in Enum.GetValues(typeof(ProjectDimensionType)))
			{
				foreach(DimensionInfo info in ProjectDimensionProvider.GetDimensionListFromType(type))
				{
					// An item sized -1 by -1 is treated as a group heading, so it shows its name
					// instead of its formatted size.
					var isHeader = info.Width == -1 && info.Height == -1;

					returnVal.Add(new CanvasDimensionOption
					{
						enumVal = type,
						StringVal = isHeader ? info.DimensionName : info.GetDisplayString(),
						Width = info.Width,
						Height = info.Height,
						IsHeader = isHeader
					});
				}
			}

			// Add a separator.
			returnVal.Add(new CanvasDimensionOption
			{
				enumVal = default(ProjectDimensionType),
				StringVal = string.Empty,
				Width = -1,
				Height = -1,
				IsSeparator = true
			});
            
			// Add the Original Recording Size option.
			returnVal.Add(new CanvasDimensionOption
			{
				enumVal = ProjectDimensionType.OriginalSize,
				StringVal = Resources.IDS_Project_Dimension_Original_Recording_Dimension,
				Width = -1,
				Height = -1
			});

			// Add the Custom option.
			returnVal.Add(new CanvasDimensionOption
			{
				enumVal = ProjectDimensionType.CustomSize,
				StringVal = Resources.IDS_Project_Dimension_Custom,
				Width = -1,
				Height = -1
            });
            
			return returnVal;
		}

		/// <summary>
		/// Selects the custom option and copies the stored width and height into both the view
		/// model and the option itself, so the custom entry displays those numbers. The choice is
		/// assigned before the null check, so with no custom option it becomes null and the sizes
		/// stay as they were.
		/// </summary>
		private void SetCustomCanvasDimensionOption(PreferencesProjectProperties properties)
		{
			this.CanvasDimensionChoice = CustomCanvasDimensionOption;
			if (this.CustomCanvasDimensionOption == null)
				return; // Nothing to do.
			this.CanvasWidth = properties.CanvasWidth;
			this.CanvasHeight = properties.CanvasHeight;
			this.CustomCanvasDimensionOption.Width = this.CanvasWidth;
			this.CustomCanvasDimensionOption.Height = this.CanvasHeight;
		}

		/// <summary>
		/// This is the core of this class.
		/// There are three possible canvas dimensions to show in the preference:
		///     1. Recording Canvas - Check if preference canvas is also recording canvas.
		///     2. Preset List - Check if preset list matches preference canvas.
		///     3. Custom Canvas - Always set to custom canvas.
		/// </summary>
		public void SetCanvasDefaultDimension()
		{
			// Reads the stored type, width and height fresh from the native configuration on every
			// call, so calling this after a configuration reload reflects the new values.
			var properties = new PreferencesProjectProperties
			{
				CanvasDefaultDimension = (ProjectDimensionType)_editorInterop.GetNativeConfigIntValue(NativeConfigType.DefaultCanvasEnum),
				CanvasWidth = _editorInterop.GetNativeConfigIntValue(NativeConfigType.DefaultCanvasWidth),
				CanvasHeight = _editorInterop.GetNativeConfigIntValue(NativeConfigType.DefaultCanvasHeight)
			};

			var dimensionChosen = false;
			switch (properties.CanvasDefaultDimension)
			{
				// Preset dimensions.
				case ProjectDimensionType.Hd720p:
				case ProjectDimensionType.Hd1080p:
				case ProjectDimensionType.Widescreen:
				case ProjectDimensionType.LegacySlide:
				{
					foreach (var option in CanvasDimensionOptions)
					{
						// A preset is kept only when its type, width and height all match one
						// option, and with no break the last match wins. For example, a preset
						// type saved with an edited width matches nothing and falls through to the
						// custom option.
						if(properties.CanvasDefaultDimension == option.enumVal && properties.CanvasWidth == option.Width && properties.CanvasHeight == option.Height)
						{
							CanvasDimensionChoice = option;
							dimensionChosen = true;
						}
					}

					if (!dimensionChosen)
					{
						SetCustomCanvasDimensionOption(properties);
					}
					break;
				}

				// Original Recording Size option
				case ProjectDimensionType.OriginalSize:
				{
					// The stored width and height play no part in this choice.
					CanvasDimensionChoice = _originalRecordingDimensionOption;
					break;
				}

				// Custom canvas size.
				case ProjectDimensionType.CustomSize:
				{
					SetCustomCanvasDimensionOption(properties);
					break;
				}
				
				// Covers any other stored value, including an integer with no matching enum
				// member.
				default:
				{
					// Not part of the options - select the first "real" option (i.e. not a header or separator) as a fallback.
					foreach (var option in CanvasDimensionOptions)
					{
						if (!option.IsHeader && !option.IsSeparator)
						{
							// This break leaves only the foreach; the break after the loop is what
							// leaves the switch.
							CanvasDimensionChoice = option;
							break;
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Determines how media is converted to the project edit rate
		/// </summary>
		public FrameRateConversionPreference FrameRatePreference
		{
			get => _frameRatePreference;
			set
			{
				SetProperty(ref _frameRatePreference, value);
			}
		}

		public int DefaultCursorScalePercentage
		{
			get => _defaultCursorScalePercentage;
			set => SetProperty(ref _defaultCursorScalePercentage, value);
		}

		public int DefaultStepCaptureCursorScalePercentage
		{
			get => _defaultStepCaptureCursorScalePercentage;
			set => SetProperty(ref _defaultStepCaptureCursorScalePercentage, value);
		}

		public CursorElevationComboBoxItem SelectedCursorElevation
		{
			get => _selectedCursorElevation;
			set
			{
				SetProperty(ref _selectedCursorElevation, value);
			}
		}

		/// <summary>
		/// Read once in the constructor from the project rates gate and not refreshed afterwards.
		/// </summary>
		public int HighestSupportedFrameRate { get; private set; }

		/// <summary>
		/// Preferences edit defaults only, so there is no canvas media to resize or recolor here.
		/// </summary>
		public override void SendDimensionsToModel(int width, int height)
		{
			// do nothing -- there is no media to alter the dimensions of
		}

		public override void ChangeColor(int R, int G, int B)
		{
			// do nothing -- there is no media to change the color of
		}

		/// <summary>
		/// Returning false reports that there are no media bounds to use.
		/// </summary>
		public override bool GetCanvasMediaBounds(ref int width, ref int height)
		{
			return false;
		}

		public override bool IsEditingPreferences => true;
        
	}

}
