/*
 * Media bin view model contract: the source items and a read-only selected subset, ICommands with
 * matching Can flags, four list-display toggles, separate multi-select rectangle managers for the
 * list and thumbnail views, and a string-keyed BitmapSource thumbnail cache. CleanUp and Dispose
 * are both declared.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;


namespace WPFCamtasia.MediaBin
{
    public interface IMediaBinViewModel
    {
        ICommand AddSelectedItemsToLibraryCommand { get; }
        ICommand AddSelectedItemsToTimelineCommand { get; }
        /// <summary>
        /// The cache is keyed by string, and the form of the key is set by implementations.
        /// </summary>
        Dictionary<string, BitmapSource> CachedThumbnails { get; }
        bool CanAddSelectedItemsToLibrary { get; }
        bool CanAddSelectedItemsToTimeline { get; }
        bool CanOpenFileLocation { get; }
        bool CanPreviewSelectedItem { get; }
        bool CanShowDetailsDialog { get; }
        IEditorConfig Config { get; }
        ObservableCollection<MediaSourceViewModel> Items { get; }
        IEnabledState EnabledState { get; }
        bool IsMediaBinEmpty { get; }
        bool IsOnlyTransferSelected { get; }
        bool IsSomethingSelected { get; }
        /// <summary>
        /// The four ListDisplay flags are the only settable members here; every other property is
        /// read-only.
        /// </summary>
        bool ListDisplayDimensions { get; set; }
        bool ListDisplayDuration { get; set; }
        bool ListDisplayRecent { get; set; }
        bool ListDisplaySize { get; set; }
        MultiSelectRectangleManagerBase ListViewMultiSelectRectangleManager { get; }
        ICommand OpenFileLocationCommand { get; }
        ICommand PreviewSelectedItemCommand { get; }
        ICommand RemoveSelectedItemsCommand { get; }
        ICommand RemoveUnusedItemsCommand { get; }
        ICommand ReplaceMediaOnTimelineCommand { get; }
        ICommand SelectAllItemsCommand { get; }
        ICommand SelectUnusedItemsCommand { get; }
        /// <summary>
        /// This is a ReadOnlyCollection, so callers cannot add or remove selected items through it.
        /// </summary>
        ReadOnlyCollection<MediaSourceViewModel> SelectedItems { get; }
        bool ShouldShowMultipleReplaceMediaOptions { get; }
        bool ShouldShowSingleReplaceMediaOption { get; }
        ICommand ShowDetailsDialogCommand { get; }
        MultiSelectRectangleManagerBase ThumbViewMultiSelectRectangleManager { get; }
        ICommand UpdateSelectedMediaCommand { get; }

        event EventHandler BinSelectionChanged;

        void AddSelectedToTimeline();

        void CleanUp();

        /// <summary>
        /// Dispose is declared directly rather than inherited from IDisposable, so a using
        /// statement will not accept a value typed as this interface.
        /// </summary>
        void Dispose();

        void DropSelectedOntoItem(BinItemViewModel item);

        List<string> GetSelectedItemFilePathsForDragAndDrop();

        void NotifySelectionChanged();

        void PreviewSelectedItem();

        void RemoveSelectedItems();

        void RequestRenameSelection(BinItemViewModel itemToRename, string newText);
        
        void UpdateSelectedMediaSources();
        /// <summary>
        /// itemToSkip is an ISelectableViewModel that the clear is told to pass over.
        /// </summary>
        void ClearSelectedItems(ISelectableViewModel itemToSkip);
    }
}
