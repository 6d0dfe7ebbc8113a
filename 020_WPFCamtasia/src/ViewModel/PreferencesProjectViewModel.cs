/*
 * Presents the default project settings in preferences, built on the shared canvas-dimension view
 * model. The constructor replaces the base dimension options with a generated list and finds the
 * custom and original-recording entries in it. It then selects the stored default dimension and
 * loads frame rate, frame-rate preference, highest supported rate and cursor scale from the editor
 * interop. CanvasChoicesFromUI packs the edited values into a PreferencesProjectProperties object.
 * The overrides for model sync, color and media bounds do nothing here, and IsEditingPreferences
 * reports true.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.DataTypes;
using WPFCamtasia.ProjectSettings;
using Prism.Events;
using WPFCommonFiles.ProjectEditRate;
using WPFSharedFiles.Extensions;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Project;
using InteropDependencies.Registry;
using WPFCommonFiles.LoudnessNormalization;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCamtasia.ViewModel
{
    internal class PreferencesProjectViewModel : CanvasDimensionViewModel
    {
        /// <summary>
        /// The canvas size limits come from the editing-dimensions gate, and the flags set up the
        /// base for editing preferences: no screen recording, recording dimensions not applied, and
        /// aspect-ratio checking on.
        /// </summary>
        public PreferencesProjectViewModel( IEditorInterop editorInterop, Theming.Colors.IThemeColorPaletteFactory themeColorPalette, 
                                                WPFCommonFiles.LoudnessNormalization.IPreferencesAutoNormalizationModifierViewModel preferencesAutoNormalizationModifierViewModel )
            : base( themeColorPalette, 
                    preferencesAutoNormalizationModifierViewModel,
                    editorInterop.EditingDimensionsDlgGate.MinimumCanvasDimension, 
                    editorInterop.EditingDimensionsDlgGate.MaximumCanvasDimension,
                    isScreenRecording: false, 
                    isApplyRecordingDimensions: false,
                    checkAspectRatio: true )
        {
            _editorInterop = editorInterop;
            // Any options filled in by the base are discarded, so the list holds only the
            // generated entries.
            CanvasDimensionOptions.Clear();
            this.CanvasDimensionOptions.AddRange(GenerateCanvasDimensionOptions());
            // set choices
            foreach (CanvasDimensionOption dimensionOption in CanvasDimensionOptions)
            {
                // The first CustomSize entry is taken. If none exists, CustomCanvasDimensionOption
                // keeps whatever value the base gave it.
                if (dimensionOption.enumVal == ProjectDimensionType.CustomSize )
                {
                    CustomCanvasDimensionOption = dimensionOption;
                    break;
                }
            }
            foreach (CanvasDimensionOption dimensionOption in CanvasDimensionOptions)
            {
                if (dimensionOption.enumVal == ProjectDimensionType.OriginalRecordingSize)
                {
                    _originalRecordingDimensionOption = dimensionOption;
                    break;
                }
            }

            // Has to run after both lookups, because it selects CustomCanvasDimensionOption or
            // _originalRecordingDimensionOption.
            SetCanvasDefaultDimension();

            // First throws InvalidOperationException when no FrameRateCollection entry matches the
            // stored default frame rate.
            FrameRateChoice = FrameRateCollection.First(choice => choice.FrameRate == ((INativeConfigGate)editorInterop).GetNativeConfigIntValue(NativeConfigType.DefaultFrameRate));
            FrameRatePreference = editorInterop.GetProjectRatesGate().GetFrameRatePreference();
            HighestSupportedFrameRate = editorInterop.GetProjectRatesGate().GetHighestSupportedFrameRate();
            DefaultCursorScalePercentage = ((INativeConfigGate)this._editorInterop).GetNativeConfigIntValue(NativeConfigType.DefaultCursorScalePercentage);
            // Has the normalization sub-view-model load its own setting. This class does not read
            // it.
            preferencesAutoNormalizationModifierViewModel.LoadShouldApplyNormalization();
        }

        /// <summary>
        /// Builds a snapshot only; FrameRateChoice is read through directly, so it has to be set.
        /// </summary>
        public PreferencesProjectProperties CanvasChoicesFromUI()
        {
            PreferencesProjectProperties properties = new PreferencesProjectProperties
            {
                CanvasDefaultDimension = CanvasDimensionChoice?.enumVal ?? ProjectDimensionType.CustomSize,
                CanvasWidth = CanvasWidth,
                CanvasHeight = CanvasHeight,
                DefaultFrameRate = FrameRateChoice.FrameRate,
                FrameRatePreference = FrameRatePreference,
                DefaultCursorScalePercentage = DefaultCursorScalePercentage,
            };
            return properties;
        }

        /// <summary>
        /// For each ProjectDimensionType value, adds an option for each DimensionInfo the provider
        /// returns. After those come a separator, the original-recording entry and the custom
        /// entry, all with -1 sizes.
        /// </summary>
        public ObservableCollection<CanvasDimensionOption> GenerateCanvasDimensionOptions()
        {
            var options = new ObservableCollection<CanvasDimensionOption>();
            foreach( ProjectDimensionType dimensions in Enum.GetValues( typeof( ProjectDimensionType ) ) )
            {
                foreach( DimensionInfo dimensionInfo in ProjectDimensionProvider.GetDimensionListFromType( dimensions ) )
                {
                    // A width and height of both -1 marks a group header, labelled with
                    // DimensionName. For example, 1920 by 1080 is a normal entry labelled by
                    // GetDisplayString, and -1 by -1 is a header.
                    bool isHeader = dimensionInfo.Width == -1 && dimensionInfo.Height == -1;
                    options.Add( new CanvasDimensionOption()
                    {
                        enumVal = dimensions,
                        StringVal = isHeader ? dimensionInfo.DimensionName : dimensionInfo.GetDisplayString(),
                        Width = dimensionInfo.Width,
                        Height = dimensionInfo.Height,
                        IsHeader = isHeader
                    }
                    );
                }
            }
            // The separator is tagged NotSet so that it matches none of the regular dimension
            // types.
            options.Add( new CanvasDimensionOption()
            {
                enumVal = ProjectDimensionType.NotSet,
                StringVal = string.Empty,
                Width = -1,
                Height = -1,
                IsSeparator = true
            }
            );
            options.Add( new CanvasDimensionOption()
            {
                enumVal = ProjectDimensionType.OriginalRecordingSize,
                StringVal = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Original_Recording_Dimension,
                Width = -1,
                Height = -1
            }
            );
            options.Add( new CanvasDimensionOption()
            {
                enumVal = ProjectDimensionType.CustomSize,
                StringVal = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Custom,
                Width = -1,
                Height = -1
            }
            );
            return options;
        }

        /// <summary>
        /// The selection is set to the custom option even when that option is null; only then does
        /// the method return early and skip copying the sizes.
        /// </summary>
        private void SetCustomCanvasDimensionOption( PreferencesProjectProperties properties )
        {
            CanvasDimensionChoice = CustomCanvasDimensionOption;
            if( CustomCanvasDimensionOption == null )
            {
                return;
            }

            CanvasWidth = properties.CanvasWidth;
            CanvasHeight = properties.CanvasHeight;
            // The values are read back from CanvasWidth and CanvasHeight, so the custom entry
            // holds whatever values the base properties ended with.
            CustomCanvasDimensionOption.Width = CanvasWidth;
            CustomCanvasDimensionOption.Height = CanvasHeight;
        }

        /// <summary>
        /// Sets the ViewModel display choice based on model's canvas default dimension value
        /// </summary>
        public void SetCanvasDefaultDimension()
        {
            // Reads the saved type, width and height from native config and picks the matching
            // option, falling back to the custom option.
            var properties = new PreferencesProjectProperties
            {
                CanvasDefaultDimension = (ProjectDimensionType) ((INativeConfigGate) _editorInterop).GetNativeConfigIntValue(NativeConfigType.CanvasDefaultDimension),
                CanvasWidth = ((INativeConfigGate) _editorInterop).GetNativeConfigIntValue(NativeConfigType.CanvasWidth),
                CanvasHeight = ((INativeConfigGate) _editorInterop).GetNativeConfigIntValue(NativeConfigType.CanvasHeight),
            };

            bool selectionDone = false;
            switch ( properties.CanvasDefaultDimension )
            {
                case ProjectDimensionType.NotSet:
                case ProjectDimensionType.Predefined:
                case ProjectDimensionType.Predefine_Social:
                case ProjectDimensionType.Predefine_FourByThree:
                {
                    // check if dims matches any defined
                    foreach( CanvasDimensionOption entry in CanvasDimensionOptions )
                    {
                        // A match needs the same type and an exact width and height. The loop does
                        // not stop at a match, so if several entries match, the last one is
                        // selected.
                        if( properties.CanvasDefaultDimension == entry.enumVal
                            && properties.CanvasWidth == entry.Width
                            && properties.CanvasHeight == entry.Height )
                        {
                            CanvasDimensionChoice = entry;
                            selectionDone = true;
                        }
                    }
                    // For example, a saved Predefined 1280 by 720 with no matching entry becomes a
                    // custom 1280 by 720.
                    if( !selectionDone ) //if we didn't match a predefine we shouldn't have saved as that type
                    {
                        SetCustomCanvasDimensionOption( properties );
                    }

                    break;
                }
            case ProjectDimensionType.OriginalRecordingSize:
                    // Uses the entry found in the constructor; it is null if the list had no such
                    // entry.
                    CanvasDimensionChoice = _originalRecordingDimensionOption;
                    break;

                case ProjectDimensionType.CustomSize:
                {
                    SetCustomCanvasDimensionOption( properties );
                    break;
                }

                default:
                {
                    // For any other stored type, the first entry that is neither a header nor a
                    // separator is selected.
                    foreach (var entry in CanvasDimensionOptions)
                    {
                        if (entry.IsHeader || entry.IsSeparator)
                        {
                            continue;
                        }
                        CanvasDimensionChoice = entry;
                        break;
                    }
                    break;
                }
            }
        }

        public FrameRateConversionPreference FrameRatePreference
        {
            get { return _frameRatePreference; }
            set { SetProperty(ref _frameRatePreference, value); }
        }

        public int DefaultCursorScalePercentage
        {
            get { return _defaultCursorScalePercentage; }
            set { SetProperty( ref _defaultCursorScalePercentage, value ); }
        }

        public int HighestSupportedFrameRate { get; private set; }

        /// <summary>
        /// In preferences, dimension changes are not pushed anywhere.
        /// </summary>
        public override void SendDimensionsToModel(int width, int height)
        {
            
        }

        public override void ChangeColor(int R, int G, int B)
        {
            
        }

        /// <summary>
        /// Reports that no media bounds are available and leaves width and height unchanged.
        /// </summary>
        public override bool GetCanvasMediaBounds(ref int width, ref int height)
        {
            return false;
        }

        /// <summary>
        /// Tells the base view model that it is running inside the preferences dialog.
        /// </summary>
        public override bool IsEditingPreferences => true;

        #region members
        private readonly IEditorInterop _editorInterop;
        private readonly CanvasDimensionOption _originalRecordingDimensionOption;
        private FrameRateConversionPreference _frameRatePreference;
        private int _defaultCursorScalePercentage;

        #endregion
    }
}
