/*
 * Represents one node of the asset library tree: a category, a library, a folder or an asset,
 * linked to a Parent and an observable list of Children. Names and paths are derived on each read
 * by walking up the Parent chain. Selection, preview and rename requests go through the
 * SelectionState inherited from BinItemViewModel. The constructor subscribes to two events on the
 * shared IDragState and turns them into change notices for the drag-drop flags. Dispose removes
 * those handlers, which detaches the node from the drag state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using InteropDependencies.AssetLibrary;
using NeverTranslateNS;
using SystemInterface.IO;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Library;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using AssetType = InteropDependencies.AssetLibrary.AssetType;

namespace WPFCamtasia.ViewModel
{
    public class AssetViewModel : BinItemViewModel, IDisposable
    {
        /// <summary>
        /// Shared drag state whose events drive the drag-drop flags below; the constructor rejects
        /// null.
        /// </summary>
        private readonly IDragState _dragState;

        public AssetViewModel(ISelectionState selectionState, IDragState dragState)
            : base(selectionState)
        {
            Children = new ObservableCollection<AssetViewModel>();
            _dragState = dragState ?? throw new ArgumentNullException("dragState");
            // These subscriptions keep this node reachable from the drag state until Dispose
            // removes them.
            _dragState.IsAssetDraggingChanged += IsAssetDraggingChanged;
            _dragState.IsExplorerDragOverWindowChanged += IsExplorerDragOverWindowChanged;
        }

        /// <summary>
        /// Builds a new list on each read with a depth-first walk that lists each child before that
        /// child's own children, and leaves out this node. With children B (which holds C) and D,
        /// it yields B, C, D.
        /// </summary>
        public List<AssetViewModel> Descendants
        {
            get
            {
                List<AssetViewModel> descendants = new List<AssetViewModel>();
                GetDescendants(Children, descendants);
                return descendants;
            }
        }

        public Guid AssetId { get; set; } = Guid.Empty;

        private void GetDescendants(ObservableCollection<AssetViewModel> children, List<AssetViewModel> descendants)
        {
            foreach (var child in children)
            {
                descendants.Add(child);
                GetDescendants(child.Children, descendants);
            }
        }

        #region Properties

        public ObservableCollection<AssetViewModel> Children { get; } = new ObservableCollection<AssetViewModel>();

        private AssetViewModel _parent;
        public AssetViewModel Parent
        {
            get => _parent;
            set => SetProperty(ref _parent, value, nameof(Parent));
        }

        private bool _isFolder;
        public bool IsFolder
        {
            get => _isFolder;
            // ShouldShowSize is derived from IsFolder, so its change notice is raised only when
            // SetProperty reports a real change.
            set => BackingFieldChanged(SetProperty(ref _isFolder, value, nameof(IsFolder)), nameof(ShouldShowSize));
        }

        public override bool ShouldShowSize => !IsFolder;

        private bool _isExpanded;
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // Categories and selected libraries cannot be collapsed: setting false on them is
                // ignored, while setting true still applies.
                if (IsACategory && !value || IsASelectedLibrary && !value)
                {
                    return;
                }
                SetProperty(ref _isExpanded, value, nameof(IsExpanded));
            }
        }

        private bool _IsDragOverAsset;
        public bool IsDragOverAsset
        {
            get => _IsDragOverAsset;
            set => IsDragOverAssetChanged(SetProperty(ref _IsDragOverAsset, value, nameof(IsDragOverAsset)));
        }

        /// <summary>
        /// True while an asset, folder or Explorer drag is in progress, or while something is
        /// dragged over this node; never true when InCamtasiaLibrary holds.
        /// </summary>
        public bool IsAssetDragDrop => _dragState != null && (_dragState.IsAssetDragging || _dragState.IsExplorerDragOverWindow || _dragState.IsAssetFolderDragging || IsDragOverAsset) && !InCamtasiaLibrary;
        /// <summary>
        /// Drops are refused while an asset or asset-folder drag is active; this flag's change
        /// notice is raised from IsAssetDraggingChanged.
        /// </summary>
        public bool SearchViewAssetAllowDrop => !_dragState.IsAssetDragging && !_dragState.IsAssetFolderDragging;

        private ICommand _ToggleIsExpandedCommand;
        private ICommand _PreviewSelectedItemCommand;
        /// <summary>
        /// The command is picked by IsFolder on each read: folders toggle expansion, and other
        /// items preview the selection through SelectionState. Each command is created on first use
        /// and then reused.
        /// </summary>
        public ICommand HandleAssetLeftDoubleClickCommand
        {
            get
            {
                if (IsFolder)
                {
                    _ToggleIsExpandedCommand ??= new RelayCommand(
                        () => ToggleIsExpanded(),
                        () => true);
                    return _ToggleIsExpandedCommand;
                }
                else
                {
                    _PreviewSelectedItemCommand ??= new RelayCommand(
                        () => SelectionState.PreviewSelectedItem(),
                        () => SelectionState.CanPreviewSelectedItem);
                    return _PreviewSelectedItemCommand;
                }
            }
        }

        /// <summary>
        /// Names are trimmed first. A name that is null, blank after trimming, or equal to ItemName
        /// by case-sensitive comparison sends no request, so " Clip " for an item named Clip is
        /// dropped while "clip" is sent.
        /// </summary>
        public override void RequestRename(string newName)
        {
            if (newName is null)
            {
                return;
            }

            newName = newName.Trim();
            if (string.IsNullOrEmpty(newName) || newName.Equals(ItemName))
            {
                return;
            }

            SelectionState.RequestRenameSelection(this, newName);
        }

        /// <summary>
        /// Rename is offered only when SelectionState reports a single selected item.
        /// </summary>
        public override bool CanRename => SelectionState.IsSingleItemSelected;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does work: it detaches both drag-state handlers added in the
        /// constructor.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _dragState.IsAssetDraggingChanged -= IsAssetDraggingChanged;
                _dragState.IsExplorerDragOverWindowChanged -= IsExplorerDragOverWindowChanged;
            }
        }

        #region private
        /// <summary>
        /// Raises a notice for a derived property only when the backing field actually changed.
        /// </summary>
        private void BackingFieldChanged(bool hasChanged, string property)
        {
            if (hasChanged)
            {
                OnPropertyChanged(property);
            }
        }

        private void IsDragOverAssetChanged(bool hasChanged)
        {
            if (!hasChanged)
            {
                return;
            }

            OnPropertyChanged(nameof(IsAssetDragDrop));
        }

        /// <summary>
        /// Both flags read IsAssetDragging, so both are re-announced.
        /// </summary>
        private void IsAssetDraggingChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(IsAssetDragDrop));
            OnPropertyChanged(nameof(SearchViewAssetAllowDrop));
        }

        /// <summary>
        /// Only IsAssetDragDrop reads IsExplorerDragOverWindow, so only it is re-announced.
        /// </summary>
        private void IsExplorerDragOverWindowChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(IsAssetDragDrop));
        }
        #endregion

        #endregion //Properties

        #region Descendant

        public string Category { get; set; }

        public bool IsACategory { get; set; } = false;

        public bool IsALibrary { get; set; } = false;

        public bool IsASelectedLibrary { get; set; } = false;

        public string AssetHash { get; set; }

        public string VersionId { get; set; }

        public string Creator { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime LastUsedDate { get; set; }

        /// <summary>
        /// Membership is an ordinal string comparison of Category with the library category
        /// constant.
        /// </summary>
        public bool InUserLibrary => string.Equals(Category, LibraryDefines.UserLibrariesCategory);

        public bool InCamtasiaLibrary => string.Equals(Category, LibraryDefines.CamtasiaLibrariesCategory);

        private bool _IsRenamingInTreeView;
        public bool IsRenamingInTreeView
        {
            get => _IsRenamingInTreeView;
            set => SetProperty(ref _IsRenamingInTreeView, value, nameof(IsRenamingInTreeView));
        }

        private bool _IsRenamingInSearchView;
        public bool IsRenamingInSearchView
        {
            get => _IsRenamingInSearchView;
            set => SetProperty(ref _IsRenamingInSearchView, value, nameof(IsRenamingInSearchView));
        }

        private bool _InSelectedLibrary = false;

        public bool InSelectedLibrary
        {
            get => _InSelectedLibrary;
            set => SetProperty(ref _InSelectedLibrary, value, nameof(InSelectedLibrary));
        }

        public string FullItemPath
        {
            get
            {
                // Folders use FullItemName alone. Other items add a backslash and ItemPath, so a
                // FullItemName of Lib\Clip.asset with an ItemPath of x gives Lib\Clip.asset\x.
                return IsFolder ? FullItemName : FullItemName + NeverTranslateClass.NeverTranslate("\\") + ItemPath;
            }
        }

        public string UserFacingItemPath
        {
            get
            {
                // Joins ItemName values with backslashes up to, but not including, the nearest
                // category ancestor: asset Logo in folder Intro under a category gives Intro\Logo.
                // It reads Parent without a null check, so a category must lie somewhere above.
                return Parent.IsACategory ? ItemName : Parent.UserFacingItemPath + NeverTranslateClass.NeverTranslate("\\") + ItemName;
            }
        }

        /// <summary>
        /// Joins ItemNameOnDisk values from the root down, root included: root Library, folder
        /// Intro and asset Logo give Library\Intro\Logo.asset.
        /// </summary>
        public string FullItemName
        {
            get
            {
                if (Parent != null)
                {
                    return Parent.FullItemName + NeverTranslateClass.NeverTranslate("\\") + ItemNameOnDisk;
                }
                return ItemNameOnDisk;
            }
        }

        /// <summary>
        /// Only non-folders carry the .asset extension.
        /// </summary>
        public string ItemNameOnDisk
        {
            get
            {
                if (IsFolder)
                {
                    return ItemName;
                }
                else
                {
                    return ItemName + ".asset";
                }
            }
        }

        private BitmapSource _thumbnailBitmap;

        public BitmapSource ThumbnailBitmap
        {
            get
            {
                return _thumbnailBitmap;
            }

            set
            {
                // Reference comparison; assigning the same bitmap again raises no change notice.
                if (_thumbnailBitmap == value)
                {
                    return;
                }

                _thumbnailBitmap = value;
                OnPropertyChanged(nameof(ThumbnailBitmap));
            }
        }

        private Uri _thumbnailUri;
        public Uri ThumbnailUri
        {
            get => _thumbnailUri;
            // ThumbnailUriIsValid depends on ThumbnailUri, so it is re-announced when the URI
            // changes.
            set => BackingFieldChanged(SetProperty(ref _thumbnailUri, value, nameof(ThumbnailUri)), nameof(ThumbnailUriIsValid));
        }

        /// <summary>
        /// Requires a non-null absolute URI with a non-empty path; relative URIs count as invalid.
        /// </summary>
        public bool ThumbnailUriIsValid => ThumbnailUri is not null && ThumbnailUri.IsAbsoluteUri && !string.IsNullOrEmpty(ThumbnailUri.AbsolutePath);

        private bool _isDragExpanded;
        public bool IsDragExpanded
        {
            get { return _isDragExpanded; }
            set
            {
                SetProperty(ref _isDragExpanded, value, nameof(IsDragExpanded));
                // IsExpanded is set even when IsDragExpanded did not change, and the rule that
                // categories and selected libraries stay expanded still applies.
                IsExpanded = value;
            }
        }

        private bool _IsDropZoneHighlightVisible;

        public bool IsDropZoneHighlightVisible
        {
            get => _IsDropZoneHighlightVisible;
            set => SetProperty(ref _IsDropZoneHighlightVisible, value, nameof(IsDropZoneHighlightVisible));
        }

        public int IndentWidth
        {
            get
            {
                // Nodes that have a grandparent indent by 14; roots and their direct children get
                // 0.
                return Parent != null && Parent.Parent != null ? 14 : 0;
            }
        }

        #endregion //Descendant

        private bool _isSelected;

        // Must have different cases for categories and assets
        public override bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Categories and libraries can be deselected but never selected; setting true on
                // them is ignored.
                if (IsACategory && value || IsALibrary && value)
                {
                    return;
                }
                // SelectionState is told only when the value actually changed.
                if (SetProperty(ref _isSelected, value, nameof(IsSelected)))
                {
                    SelectionState.NotifySelectionChanged();
                }
            }
        }

        private AssetType _assetType;
        public AssetType AssetType
        {
            get => _assetType;
            set
            {
                // All three display flags derive from AssetType, so they are re-announced along
                // with it.
                if (SetProperty(ref _assetType, value, nameof(AssetType)))
                {
                    OnPropertyChanged(nameof(DisplayDimensions));
                    OnPropertyChanged(nameof(DisplayDuration));
                    OnPropertyChanged(nameof(DisplayAudioThumbnail));
                }
            }
        }

        /// <summary>
        /// Images and videos show dimensions, audio and video show duration, and only audio uses
        /// the audio thumbnail.
        /// </summary>
        public bool DisplayDimensions
        {
            get
            {
                return AssetType is AssetType.Image or AssetType.Video;
            }
        }

        public bool DisplayDuration
        {
            get
            {
                return AssetType is AssetType.Audio or AssetType.Video;
            }
        }

        public bool DisplayAudioThumbnail
        {
            get
            {
                return AssetType == AssetType.Audio;
            }
        }

        public bool IsAnAncestor(AssetViewModel item)
        {
            // A node is not its own ancestor, and null has no ancestor.
            if (item == null || this == item)
            {
                return false;
            }
            // Walks up from the item's parent to the root, so the cost grows with the item's
            // depth.
            AssetViewModel tmpAncestor = item.Parent;
            while (tmpAncestor != null)
            {
                if (tmpAncestor == this)
                {
                    return true;
                }
                tmpAncestor = tmpAncestor.Parent;
            }
            return false;
        }

        #region Methods
        private void ToggleIsExpanded()
        {
            IsExpanded = !IsExpanded;
        }

        /// <summary>
        /// Recurses up the Parent chain and is true when any ancestor is selected, not counting
        /// this node itself; a root returns false.
        /// </summary>
        public bool AncestorSelected()
        {
            if (Parent == null)
            {
                return false;
            }
            if (Parent.IsSelected)
            {
                return true;
            }
            return Parent.AncestorSelected();
        }
        #endregion //Methods
    }
}
