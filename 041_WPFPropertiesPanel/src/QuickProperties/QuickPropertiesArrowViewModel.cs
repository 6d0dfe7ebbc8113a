using InteropDependencies.Project;
using InteropDependencies.QuickProperties;
using System;
using System.Windows.Media;
using Theming.Colors;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Paths;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// A Quick Properties Control for Size and Style of an Arrow
    /// </summary>
    /// <seealso cref="BaseQuickPropertyViewModel" />
    /// <seealso cref="IControlCommandCombinerProvider" />
    public partial class QuickPropertiesArrowViewModel : BaseQuickPropertyViewModel, IControlCommandCombinerProvider
    {
        private readonly IQuickProperties _quickPropertiesGate;

        private RemixCalloutStrokeStyle _selectedArrowStyle;
        private double _strokeWidth;
        private byte _strokeColorAlpha;
        private Color _strokeColor;
        public IControlCommandCombiner ControlCommandCombiner { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; private set; }

        public QuickPropertiesArrowViewModel(
            IQuickProperties quickPropertiesGate,
            IControlCommandCombiner controlCommandCombiner,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            int index,
            string label,
            Color strokeColor,
            double strokeWidth,
            String style,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
            IPathHelper pathHelper)
            : base(index, label, editingAnalyticsEventTrackerTracker, pathHelper)
        {
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));

            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));

            _strokeColor = strokeColor;
            // The alpha is kept apart from the color so that it can be restored separately.
            _strokeColorAlpha = strokeColor.A;

            // Setting the style here also sends it to the quick properties gate, so building the
            // view model triggers a stroke style change for this Index.
            SelectedArrowStyle = CalloutConverter.StringToStrokeStyle(style);

            // StrokeWidth is assigned through its setter, not its backing field, so any change
            // handling that setter has can run during construction.
            StrokeWidth = strokeWidth;
        }

        /// <summary>
        /// Applies changes to this view model by setting properties to match data from the specified source view model.
        /// </summary>
        /// <param name="vm">The view model containing the property values to copy. Cannot be null.</param>
        public override void CopyProperties(BaseQuickPropertyViewModel vm)
        {
            // The copy is made with UI updating on, so properties set through UpdateProperty are
            // not pushed out again.
            CopyPropertiesWithUIUpdating(() =>
            {
                CopyBaseProperties(vm);

                var quickPropertiesVM = (QuickPropertiesArrowViewModel)vm;
                // The alpha is taken before StrokeColor is set so that the stored alpha matches
                // the new color.
                _strokeColorAlpha = quickPropertiesVM.StrokeColor.A;

                StrokeWidth = quickPropertiesVM.StrokeWidth;
                StrokeColor = quickPropertiesVM.StrokeColor;
                // This setter does not check _isUIUpdating, so copying a different style still
                // calls the gate.
                SelectedArrowStyle = quickPropertiesVM.SelectedArrowStyle;
            });
        }

        // How to Arrow is styled
        public RemixCalloutStrokeStyle SelectedArrowStyle
        {
            get
            {
                return _selectedArrowStyle;
            }
            set
            {
                if (SetProperty(ref _selectedArrowStyle, value))
                {
                    // The enum is converted to its string form for the gate, which is the reverse
                    // of the conversion done in the constructor.
                    _quickPropertiesGate.ChangeQuickPropertiesStrokeStyle(Index, CalloutConverter.StrokeStyleToString(_selectedArrowStyle));
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the stroke.
        /// </summary>
        public partial double StrokeWidth { get; set; }

        /// <summary>
        /// Gets or sets the Color of the Stroke.
        /// </summary>
        public partial Color StrokeColor { get; set; }
    }
}
