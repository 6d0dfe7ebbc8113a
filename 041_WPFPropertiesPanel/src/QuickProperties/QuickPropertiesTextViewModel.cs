using System;
using WPFCommonFiles.Analytics;
using WPFSharedFiles.Paths;
using IQuickProperties = WPFCommonFiles.Interfaces.IQuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// A Quick Properties Control for the text of a text property: an edit is sent to the quick
    /// properties gate for this Index.
    /// </summary>
    /// <seealso cref="BaseQuickPropertyViewModel" />
    public class QuickPropertiesTextViewModel : BaseQuickPropertyViewModel
    {
        private readonly IQuickProperties _quickPropertiesGate;

        private string _text;

        public QuickPropertiesTextViewModel(
            IQuickProperties quickPropertiesGate,
            int index,
            string label,
            string text,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
            IPathHelper pathHelper)
            : base(index, label, editingAnalyticsEventTrackerTracker, pathHelper)
        {
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            _text = text;
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text
        {
            get => _text;
            set => UpdateProperty(ref _text, value, _quickPropertiesGate.ChangeQuickPropertiesText);
        }

        /// <summary>
        /// Takes the text of another text view model without sending it to the gate.
        /// </summary>
        /// <param name="vm">The view model to copy; must be a text view model.</param>
        public override void CopyProperties(BaseQuickPropertyViewModel vm)
        {
            CopyPropertiesWithUIUpdating(() =>
            {
                CopyBaseProperties(vm);
                Text = ((QuickPropertiesTextViewModel)vm).Text;
            });
        }
    }
}
