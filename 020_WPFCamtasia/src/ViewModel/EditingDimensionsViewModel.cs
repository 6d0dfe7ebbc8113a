/*
 * Connects the shared canvas-dimension view model to an editing-dimensions dialog interface. The
 * constructor rebuilds the option list and remembers its Custom entry. It then reads the dialog's
 * background color, selects the option that matches the current canvas size, and picks the frame
 * rate. The order matters: the options and CustomCanvasDimensionOption must exist before
 * InitializeDefaultCanvasDimensions runs, because it falls back to the Custom entry.
 * _editingDimensions must also be assigned before the color and size are read. The overrides pass
 * size changes, color changes and media-bounds queries straight through to the dialog interface.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using InteropDependencies.Project;
using WPFCommonFiles.Interfaces;
using NeverTranslateNS;
using Theming.Colors;
using WPFCamtasia.ProjectSettings;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.LoudnessNormalization;
using WPFCommonFiles.ProjectEditRate;
using WPFElementsRes.Properties;
using WPFSharedFiles.Extensions;

namespace WPFCamtasia.ViewModel
{
    public class EditingDimensionsViewModel : CanvasDimensionViewModel
    {
        #region fields

        /// <summary>
        /// Dialog-side interface that supplies the starting size and color and receives size and
        /// color changes; assigned once in the constructor.
        /// </summary>
        IEditingDimensionsDlg _editingDimensions;

        #endregion fields

        #region constructor

        public EditingDimensionsViewModel(
            IEditingDimensionsDlg editingDimensions,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IProjectSettingsAutoNormalizationModifierViewModel projectSettingsAutoNormalizationModifierViewModel,
            IProjectRatesProvider projectRatesProvider,
            bool isTimelineEmpty) : base(themeColorPaletteFactory, projectSettingsAutoNormalizationModifierViewModel, editingDimensions.MinimumCanvasDimension, editingDimensions.MaximumCanvasDimension, true, true)
        {
            // Checked before any state is built, even though the provider is only used for the
            // frame-rate choice at the end.
            if (projectRatesProvider == null)
            {
                throw new ArgumentNullException(nameof(projectRatesProvider));
            }
            // Replaces the existing contents so only the options generated for this dialog remain.
            CanvasDimensionOptions.Clear();
            CanvasDimensionOptions.AddRange(GenerateCanvasDimensionOptions(isTimelineEmpty));
            // Keeps the first Custom-typed option as the fallback for sizes that match no preset;
            // the loop stops at the first hit.
            foreach (var canvasDimensionOption in CanvasDimensionOptions)
            {
                if (canvasDimensionOption.enumVal == ProjectDimensionType.Custom)
                {
                    CustomCanvasDimensionOption = canvasDimensionOption;
                    break;
                }
            }
            _editingDimensions = editingDimensions;
            // Filled by reference from the dialog's stored background color.
            int R = 0;
            int G = 0;
            int B = 0;
            _editingDimensions.GetBackgroundColor(ref R, ref G, ref B);

            var backgroundColor = new Color();
            // The checked casts throw OverflowException for a channel outside 0–255 (for example
            // 256), instead of wrapping it to 0.
            backgroundColor.R = checked((byte)R);
            backgroundColor.G = checked((byte)G);
            backgroundColor.B = checked((byte)B);
            // The dialog supplies only RGB, so alpha is forced to 255 and the background is fully
            // opaque.
            backgroundColor.A = 255;

            InitializeBackgroundColor(in backgroundColor);

            InitializeDefaultCanvasDimensions();
            // Uses the entry whose rate equals the provider's rate; if none matches, it uses the
            // first entry, and First throws if the collection is empty.
            FrameRateChoice = FrameRateCollection.FirstOrDefault(choice =>
                    choice.FrameRate == projectRatesProvider.FrameRate) ??
                FrameRateCollection.First();
        }

        /// <summary>
        /// Builds the dropdown in order. For each dimension type except Empty, it adds that type's
        /// provider entries. When the timeline has content, it adds a separator and Fit to Visible.
        /// It always ends with a separator and Custom.
        /// </summary>
        public ObservableCollection<CanvasDimensionOption> GenerateCanvasDimensionOptions(bool isTimelineEmpty)
        {
            var canvasDimensionOptions = new ObservableCollection<CanvasDimensionOption>();
            // NOTE: Skipping first enum value because it represents an empty value.
            foreach (ProjectDimensionType projectDimensionType in Enum.GetValues<ProjectDimensionType>())
            {
                if (projectDimensionType == ProjectDimensionType.Empty)
                {
                    continue;
                }

                var projectDimensionList = ProjectDimensionProvider.GetDimensionListFromType(projectDimensionType);

                foreach (var projectDimension in projectDimensionList)
                {
                    // A width and height of -1 together mark a group title rather than a
                    // selectable size, so only the name is shown, with no size suffix.
                    var isHeader = projectDimension.Width == -1 && projectDimension.Height == -1;

                    canvasDimensionOptions.Add(new CanvasDimensionOption
                    {
                        enumVal = projectDimensionType,
                        StringVal = isHeader ? projectDimension.DimensionName : projectDimension.GetDisplayString(),
                        Width = projectDimension.Width,
                        Height = projectDimension.Height,
                        IsHeader = isHeader
                    });
                }
            }
            // Fit to Visible is offered only when the timeline has content to measure.
            if (!isTimelineEmpty)
            {
                canvasDimensionOptions.Add(new CanvasDimensionOption
                {
                    enumVal = ProjectDimensionType.Empty,
                    StringVal = string.Empty,
                    Width = -1,
                    Height = -1,
                    IsSeparator = true
                });
                canvasDimensionOptions.Add(new CanvasDimensionOption
                {
                    enumVal = ProjectDimensionType.FitToVisible,
                    StringVal = Resources.IDS_Project_Dimension_Fit_To_Visible,
                    Width = -1,
                    Height = -1
                });
            }
            // Separator and special entries carry -1 sizes because they stand for no fixed size.
            canvasDimensionOptions.Add(new CanvasDimensionOption
            {
                enumVal = ProjectDimensionType.Empty,
                StringVal = string.Empty,
                Width = -1,
                Height = -1,
                IsSeparator = true
            });
            canvasDimensionOptions.Add(new CanvasDimensionOption
            {
                enumVal = ProjectDimensionType.Custom,
                StringVal = Resources.IDS_Project_Dimension_Custom,
                Width = -1,
                Height = -1
            });
            return canvasDimensionOptions;
        }

        /// <summary>
        /// Picks the first option, in list order, whose width and height equal the current size.
        /// For example, a 1920x1080 canvas selects the first 1920x1080 preset. If no option
        /// matches, the Custom option is initialized with the current size. The checked casts throw
        /// OverflowException for values outside the int range.
        /// </summary>
        void InitializeDefaultCanvasDimensions()
        {
            var currentDimensions = _editingDimensions.GetCurrentDimensions();
            bool foundMatch = false;
            foreach (CanvasDimensionOption dimensionOption in CanvasDimensionOptions)
            {
                if (dimensionOption.Width == currentDimensions.Width && dimensionOption.Height == currentDimensions.Height)
                {
                    InitializeCanvasDimensions(dimensionOption, checked((int)currentDimensions.Width), checked((int)currentDimensions.Height));
                    foundMatch = true;
                    break;
                }
            }
            if (!foundMatch)
            {
                InitializeCanvasDimensions(CustomCanvasDimensionOption, checked((int)currentDimensions.Width), checked((int)currentDimensions.Height));
            }
        }
        #endregion constructor

        #region methods

        public override void SendDimensionsToModel(int width, int height)
        {
            _editingDimensions.OnChangeDimensions(width, height);
        }
        public override void ChangeColor(int R, int G, int B)
        {
            _editingDimensions.OnChangeColor(R, G, B);
        }

        /// <summary>
        /// Returns the dialog's result and passes the bounds back through the ref arguments.
        /// </summary>
        public override bool GetCanvasMediaBounds(ref int width, ref int height)
        {
            return _editingDimensions.GetCanvasMediaBounds(ref width, ref height);
        }

        #endregion methods
    }
}
