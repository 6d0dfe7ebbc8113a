/*
 * Abstract base for export choices that holds icons, title, description and automation id as plain
 * auto-properties, which raise no change notifications; AutomationId starts as an empty string
 * rather than null.
 */
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.Production
{
    [ExcludeFromCodeCoverage]
    public abstract class ExportItem : ViewModelBase
    {
        public Bitmap Icon { get; set; }
        public Bitmap SmallIcon { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string AutomationId { get; set; } = string.Empty;

    }
}
