/*
 * Builds and selects the canvas size choices shown on the preferences page, reusing the shared
 * canvas-dimension view model in a mode that includes an "original recording" entry.
 * GenerateCanvasDimensionOptions produces the list: provider presets for every
 * ProjectDimensionType, then a separator, an original-recording entry and a custom entry. The
 * constructor caches the original-recording entry from that list. SetCanvasDefaultDimension later
 * maps saved preference values back onto one entry. The model-facing overrides are no-ops, so
 * choices made here stay in this view model.
 */
using System;
using System.Collections.ObjectModel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.ProjectSettings;
using WPFCommonFiles.ViewModel;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// Preferences variant of the canvas dimension view model; IsEditingPreferences reports true so
    /// shared logic can tell it apart from a project canvas.
    /// </summary>
    class PreferencesCanvasViewModel : CanvasDimensionViewModel, IPreferencesCanvasViewModel
    {
        /// <summary>
        /// Scans the options already held by the base class for the first OriginalRecording entry
        /// and caches it for SetCanvasDefaultDimension; if none is present the field stays null.
        /// </summary>
        public PreferencesCanvasViewModel() : base(false, false, hasOriginalRecordingDimensionSetting: true, addDimensionSpaceToTitle: false)
        {
            foreach(var dimensionOption in this.CanvasDimensionOptions)
            {
                if(dimensionOption.enumVal == ProjectDimensionType.OriginalRecording)
                {
                    _OriginalRecordingDimensionOption = dimensionOption;
                    break;
                }
            }
        }

        /// <summary>
        /// Produces the option list in a fixed order: presets grouped per enum value in declaration
        /// order, then a separator, original recording, and custom. isTimelineEmpty does not affect
        /// the result.
        /// </summary>
        public override ObservableCollection<CanvasDimensionOption> GenerateCanvasDimensionOptions(bool isTimelineEmpty)
        {
            var canvasDimensionOptions = new ObservableCollection<CanvasDimensionOption>();

            foreach(var dimensionTypeValue in Enum.GetValues(typeof(ProjectDimensionType)))
            {
                var dimensionType = (ProjectDimensionType)dimensionTypeValue;

                // Each enum value contributes whatever list the provider returns for it, possibly
                // including header rows.
                var dimensionList = ProjectDimensionProvider.GetDimensionListFromType(dimensionType);
                foreach(var dimension in dimensionList)
                {
                    // A provider entry with both sides equal to -1 is a group title rather than a
                    // size, e.g. -1 x -1 becomes a header labelled with DimensionName, while 1920
                    // x 1080 is labelled by GetDisplayString.
                    bool isHeader = dimension.Width == -1 && dimension.Height == -1;
                    canvasDimensionOptions.Add(new CanvasDimensionOption
                    {
                        enumVal = dimensionType,
                        StringVal = isHeader ? dimension.DimensionName : dimension.GetDisplayString(),
                        Width = dimension.Width,
                        Height = dimension.Height,
                        IsHeader = isHeader,
                    });
                }
            }

            // Separator row with empty text and -1 sizes; its YouTube enum value is only a
            // placeholder, and IsSeparator marks it so selection logic can skip it.
            canvasDimensionOptions.Add(new CanvasDimensionOption
            {
                enumVal = ProjectDimensionType.YouTube,
                StringVal = string.Empty,
                Width = -1,
                Height = -1,
                IsSeparator = true,
            });

            // Original-recording and custom entries carry -1 sizes because their real dimensions
            // are not fixed presets.
            canvasDimensionOptions.Add(new CanvasDimensionOption
            {
                enumVal = ProjectDimensionType.OriginalRecording,
                StringVal = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Original_Recording_Dimension,
                Width = -1,
                Height = -1,
            });

            canvasDimensionOptions.Add(new CanvasDimensionOption
            {
                enumVal = ProjectDimensionType.Manual,
                StringVal = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Custom,
                Width = -1,
                Height = -1,
            });

            return canvasDimensionOptions;
        }

        /// <summary>
        /// Selects the option matching the saved default. Platform presets need an exact match on
        /// type, width and height; original recording and manual use cached single entries; any
        /// other type falls back to the first selectable row.
        /// </summary>
        public void SetCanvasDefaultDimension(PreferencesCanvasProperties properties)
        {
            ProjectDimensionType canvasDefaultDimension = properties.CanvasDefaultDimension;

            switch(canvasDefaultDimension)
            {
                case ProjectDimensionType.YouTube:
                case ProjectDimensionType.TwitchTV:
                case ProjectDimensionType.Facebook:
                    // The loop does not stop on a match, so if several rows match, the last one
                    // wins; if none match, the current choice is left unchanged.
                    foreach(var dimensionOption in this.CanvasDimensionOptions)
                    {
                        if(properties.CanvasDefaultDimension == dimensionOption.enumVal &&
                            properties.CanvasWidth == dimensionOption.Width &&
                            properties.CanvasHeight == dimensionOption.Height)
                        {
                            this.CanvasDimensionChoice = dimensionOption;
                        }
                    }
                    break;
                case ProjectDimensionType.OriginalRecording:
                    this.CanvasDimensionChoice = _OriginalRecordingDimensionOption;
                    break;
                case ProjectDimensionType.Manual:
                    // _CustomCanvasDimensionOption is inherited from the base class; the saved
                    // width and height are applied only when it exists, and are copied both to the
                    // view model and to that option so its displayed size agrees.
                    this.CanvasDimensionChoice = _CustomCanvasDimensionOption;
                    if(_CustomCanvasDimensionOption != null)
                    {
                        this.CanvasWidth = properties.CanvasWidth;
                        this.CanvasHeight = properties.CanvasHeight;

                        _CustomCanvasDimensionOption.Width = CanvasWidth;
                        _CustomCanvasDimensionOption.Height = CanvasHeight;
                    }
                    break;
                default:
                    // Fallback picks the first real size, skipping header and separator rows; with
                    // an empty list nothing is chosen.
                    foreach(var dimensionOption in this.CanvasDimensionOptions)
                    {
                        if(!dimensionOption.IsHeader && !dimensionOption.IsSeparator)
                        {
                            this.CanvasDimensionChoice = dimensionOption;
                            break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Intentionally empty overrides: dimension and colour changes are not forwarded anywhere
        /// by this class.
        /// </summary>
        public override void SendDimensionsToModel(int width, int height)
        {
        }

        public override void ChangeColor(int R, int G, int B)
        {
        }

        /// <summary>
        /// Returns false and leaves width and height untouched, since there is no media on the
        /// timeline to measure here.
        /// </summary>
        public override bool GetCanvasMediaBounds(ref int width, ref int height)
        {
            return false;
        }

        public override bool IsEditingPreferences => true;

        /// <summary>
        /// Cached in the constructor; stays null if the option list has no OriginalRecording entry.
        /// </summary>
        private CanvasDimensionOption _OriginalRecordingDimensionOption;
    }
}
