/*
 * Contract for the quick properties section: a bound ObservableCollection of quick property view
 * models, a content-view flag, a thumbnail-loaded callback and an UpdateUI refresh.
 */
using InteropDependencies.Thumbnail;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace WPFPropertiesPanel.QuickProperties
{
    public interface IQuickPropertiesViewModel
    {
        /// <summary>
        /// Write-only, like SectionHeaderTitle: callers push values in but cannot read them back
        /// through this interface.
        /// </summary>
        bool MultipleSelected { set; }
        string SectionHeaderTitle { set; }
        ObservableCollection<BaseQuickPropertyViewModel> QuickPropertyViewModels { get; }
        bool ShouldShowContentView { get; set; }
        void ThumbnailLoaded(ThumbnailLoadedEventArgs thumbnailLoadedArgs);
        void UpdateUI();
    }
}
