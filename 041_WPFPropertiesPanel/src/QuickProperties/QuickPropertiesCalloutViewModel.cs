using System;
using System.Windows.Media;
using WPFCommonFiles.Analytics;
using WPFSharedFiles.Paths;
using IQuickProperties = WPFCommonFiles.Interfaces.IQuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// A Quick Properties Control for the fill, outline and shape of a callout: each change is
    /// sent to the quick properties gate for this Index.
    /// </summary>
    /// <seealso cref="BaseQuickPropertyViewModel" />
    public class QuickPropertiesCalloutViewModel : BaseQuickPropertyViewModel
    {
        private readonly IQuickProperties _quickPropertiesGate;

        private byte _fillColorAlpha;
        private Color _fillColor;
        private Color _outlineColor;
        private string _shape;

        public QuickPropertiesCalloutViewModel(
            IQuickProperties quickPropertiesGate,
            int index,
            string label,
            Color fillColor,
            Color outlineColor,
            string shape,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
            IPathHelper pathHelper)
            : base(index, label, editingAnalyticsEventTrackerTracker, pathHelper)
        {
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            _fillColor = fillColor;
            // The alpha is kept apart so a picked color keeps the callout's transparency.
            _fillColorAlpha = fillColor.A;
            _outlineColor = outlineColor;
            _shape = shape;
        }

        /// <summary>
        /// Gets or sets the fill color.
        /// </summary>
        public Color FillColor
        {
            get => _fillColor;
            set => UpdateProperty(ref _fillColor, Color.FromArgb(_fillColorAlpha, value.R, value.G, value.B), _quickPropertiesGate.ChangeQuickPropertiesColor);
        }

        /// <summary>
        /// Gets or sets the outline color.
        /// </summary>
        public Color OutlineColor
        {
            get => _outlineColor;
            set => UpdateProperty(ref _outlineColor, value, _quickPropertiesGate.ChangeQuickPropertiesOutlineColor);
        }

        /// <summary>
        /// Gets or sets the shape, as the engine names it.
        /// </summary>
        public string Shape
        {
            get => _shape;
            set => UpdateProperty(ref _shape, value, _quickPropertiesGate.ChangeQuickPropertiesShape);
        }

        /// <summary>
        /// Takes the look of another callout view model without sending it to the gate.
        /// </summary>
        /// <param name="vm">The view model to copy; must be a callout view model.</param>
        public override void CopyProperties(BaseQuickPropertyViewModel vm)
        {
            CopyPropertiesWithUIUpdating(() =>
            {
                CopyBaseProperties(vm);

                var calloutViewModel = (QuickPropertiesCalloutViewModel)vm;
                _fillColorAlpha = calloutViewModel.FillColor.A;

                FillColor = calloutViewModel.FillColor;
                OutlineColor = calloutViewModel.OutlineColor;
                Shape = calloutViewModel.Shape;
            });
        }
    }
}
