/*
 * Tree-node view model for the asset library, used for categories, libraries, folders and asset
 * files alike. Nodes link upward through Parent and downward through Children, and every path or
 * name property is rebuilt on each read by walking that chain. The constructor subscribes to the
 * shared drag state, and Dispose removes those handlers, so the node stays reachable from the drag
 * state until it is disposed. Selection, preview and rename requests are forwarded to the
 * SelectionState supplied to the base class. Setters raise change notifications for the computed
 * properties that depend on them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using InteropDependencies.AssetLibrary;
using WPFCommonFiles.Drags;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;

namespace WPFCommonFiles.Library;

public class AssetViewModel : BinItemViewModel, IDisposable
{
    private readonly IDragState _dragState;

    public ObservableCollection<AssetViewModel> Children { get; } = new();

    public Guid AssetId { get; set; } = Guid.Empty;

    #region Tree View Stuff

    public AssetViewModel(ISelectionState selectionState, IDragState dragState)
        : base(selectionState)
    {
        Children = new ObservableCollection<AssetViewModel>();
        // A null drag state is rejected here because later members, such as
        // SearchViewAssetAllowDrop, dereference _dragState without a null check.
        _dragState = dragState ?? throw new ArgumentNullException(nameof(dragState));
        _dragState.IsAssetDraggingChanged += IsAssetDraggingChanged;
        _dragState.IsExplorerDragOverWindowChanged += IsExplorerDragOverWindowChanged;
    }

    /// <summary>
    /// Builds a new list on each read through a depth-first, pre-order walk that leaves out this
    /// node. For example, with children B (which holds C) and D, the result is B, C, D.
    /// </summary>
    public List<AssetViewModel> Descendants
    {
        get
        {
            var descendants = new List<AssetViewModel>();
            GetDescendants(Children, descendants);
            return descendants;
        }
    }

    private void GetDescendants(ObservableCollection<AssetViewModel> children, List<AssetViewModel> descendants)
    {
        foreach (var item in children)
        {
            descendants.Add(item);
            GetDescendants(item.Children, descendants);
        }
    }

    private AssetViewModel _parent;

    public AssetViewModel Parent
    {
        get => _parent;
        set => SetProperty(ref _parent, value);
    }

    private bool _isFolder;

    public bool IsFolder
    {
        get => _isFolder;
        set
        {
            if (SetProperty(ref _isFolder, value))
            {
                OnPropertyChanged(nameof(ShouldShowSize));
            }
        }
    }

    /// <summary>
    /// Raised from the IsFolder setter, because folders never show a size.
    /// </summary>
    public override bool ShouldShowSize => !IsFolder;
    private bool _isExpanded;

    public bool IsExpanded
    {
        get => _isExpanded;
        set
        {
            // Categories and selected libraries cannot be collapsed. A false value is ignored
            // without raising a notification, while expanding is always allowed.
            if (!value && (IsACategory || IsASelectedLibrary))
            {
                return;
            }

            SetProperty(ref _isExpanded, value);
        }
    }

    private bool _IsDragOverAsset;

    public bool IsDragOverAsset
    {
        get => _IsDragOverAsset;
        set
        {
            if (SetProperty(ref _IsDragOverAsset, value))
            {
                OnPropertyChanged(nameof(IsAssetDragDrop));
            }
        }
    }

    public bool IsAssetDragDrop
    {
        get
        {
            // False for any item where InCamtasiaLibrary is true. Otherwise it is true while any
            // asset, folder or explorer drag is active, or while something is dragged over this
            // item.
            return !InCamtasiaLibrary && _dragState != null && (_dragState.IsAssetDragging ||
                                                                _dragState.IsExplorerDragOverWindow ||
                                                                _dragState.IsAssetFolderDragging ||
                                                                IsDragOverAsset);
        }
    }

    public bool SearchViewAssetAllowDrop => !_dragState.IsAssetDragging && !_dragState.IsAssetFolderDragging;

    #endregion Tree View Stuff

    #region Asset Stuff

    private ICommand _ToggleIsExpandedCommand;
    private ICommand _PreviewSelectedItemCommand;

    public ICommand HandleAssetLeftDoubleClickCommand
    {
        get
        {
            // The command is chosen by IsFolder at the time of each read, and each kind is cached
            // in its own field. Folders toggle expansion, and files preview through
            // SelectionState, enabled only when CanPreviewSelectedItem is true.
            if (IsFolder)
            {
                return _ToggleIsExpandedCommand ??= new RelayCommand(ToggleIsExpanded, () => true);
            }

            return _PreviewSelectedItemCommand ??
                   (_PreviewSelectedItemCommand = new RelayCommand(SelectionState.PreviewSelectedItem,
                       () => SelectionState.CanPreviewSelectedItem));
        }
    }
    #endregion    

    public override void RequestRename(string newName)
    {
        // Null, blank and unchanged names are dropped before the request is made. For example, "
        // clip " with ItemName "clip" trims to "clip" and is ignored, whereas "Clip" goes through
        // because Equals is case-sensitive.
        if (newName == null) return;
        newName = newName.Trim();
        if (string.IsNullOrEmpty(newName) || newName.Equals(ItemName)) return;

        SelectionState.RequestRenameSelection(this, newName);
    }

    public override bool CanRename => SelectionState.IsSingleItemSelected;

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only detaches the drag-state handlers. When disposing is false, nothing is done.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _dragState.IsAssetDraggingChanged -= IsAssetDraggingChanged;
            _dragState.IsExplorerDragOverWindowChanged -= IsExplorerDragOverWindowChanged;
        }
    }

    /// <summary>
    /// Asset dragging affects both drop-related properties, while an explorer drag only affects
    /// IsAssetDragDrop.
    /// </summary>
    private void IsAssetDraggingChanged(object sender, EventArgs e)
    {
        OnPropertyChanged(nameof(IsAssetDragDrop));
        OnPropertyChanged(nameof(SearchViewAssetAllowDrop));
    }

    private void IsExplorerDragOverWindowChanged(object sender, EventArgs e)
    {
        OnPropertyChanged(nameof(IsAssetDragDrop));
    }

    public string Category { get; set; }
    public bool IsACategory { get; set; }
    public bool IsALibrary { get; set; }
    public bool IsASelectedLibrary { get; set; }

    public string AssetHash { get; set; }

    public string VersionId { get; set; }

    public string Creator { get; set; }

    public DateTime CreatedDate { get; set; }

    public DateTime LastUsedDate { get; set; }

    /// <summary>
    /// Membership is an ordinal match of Category against the LibraryDefines category names.
    /// </summary>
    public bool InUserLibrary => string.Equals(Category, LibraryDefines.UserLibrariesCategory);
    public bool InCamtasiaLibrary => string.Equals(Category, LibraryDefines.CamtasiaLibrariesCategory);
    public bool InTeamLibrary => string.Equals(Category, LibraryDefines.TeamLibrariesCategory);
    private bool _IsRenamingInTreeView;

    public bool IsRenamingInTreeView
    {
        get => _IsRenamingInTreeView;
        set => SetProperty(ref _IsRenamingInTreeView, value);
    }

    private bool _IsRenamingInSearchView;

    public bool IsRenamingInSearchView
    {
        get => _IsRenamingInSearchView;
        set => SetProperty(ref _IsRenamingInSearchView, value);
    }

    private bool _InSelectedLibrary;

    public bool InSelectedLibrary
    {
        get => _InSelectedLibrary;
        set => SetProperty(ref _InSelectedLibrary, value);
    }

    #region File Stuff

    public string FullItemPath
    {
        get
        {
            // For a file, ItemPath from the base class is appended after FullItemName and a
            // backslash. A folder returns FullItemName alone.
            if (!IsFolder)
            {
                return $"{FullItemName}{NeverTranslateNS.NeverTranslateClass.NeverTranslate(@"\")}{ItemPath}";
            }

            return FullItemName;
        }
    }

    public string UserFacingItemPath
    {
        get
        {
            // Parent is required to be non-null. Recursion stops at the first ancestor that is a
            // category, and that category's name is left out. For example, Category > Lib > Folder
            // > clip gives "Lib\Folder\clip".
            if (!Parent.IsACategory)
            {
                return $"{Parent.UserFacingItemPath}{NeverTranslateNS.NeverTranslateClass.NeverTranslate(@"\")}{ItemName}";
            }

            return ItemName;
        }
    }

    /// <summary>
    /// Concatenation of the Item Name with all the items parents up to the root. This can be used to uniquely
    /// identify items in the tree
    /// </summary>
    public string FullItemName
    {
        get
        {
            // Unlike UserFacingItemPath, this runs all the way to the root and uses
            // ItemNameOnDisk. For example, folders Root and Music above the file clip give
            // "Root\Music\clip.asset".
            if (Parent != null)
            {
                return $"{Parent.FullItemName}{NeverTranslateNS.NeverTranslateClass.NeverTranslate(@"\")}{ItemNameOnDisk}";
            }

            return ItemNameOnDisk;
        }
    }

    public string ItemNameOnDisk
    {
        get
        {
            // Folders use their name unchanged, and files get the ".asset" suffix.
            if (IsFolder)
            {
                return ItemName;
            }

            return $"{ItemName}.asset";
        }
    }

    private BitmapSource _thumbnailBitmap;

    public BitmapSource ThumbnailBitmap
    {
        get => _thumbnailBitmap;
        set => SetProperty(ref _thumbnailBitmap, value);
    }

    private Uri _thumbnailUri;

    public Uri ThumbnailUri
    {
        get => _thumbnailUri;
        set
        {
            if (SetProperty(ref _thumbnailUri, value))
            {
                OnPropertyChanged(nameof(ThumbnailUriIsValid));
            }
        }
    }

    /// <summary>
    /// Requires an absolute URI whose AbsolutePath is non-empty. A relative or null URI is reported
    /// as invalid.
    /// </summary>
    public bool ThumbnailUriIsValid =>
        ThumbnailUri != null && ThumbnailUri.IsAbsoluteUri && !string.IsNullOrEmpty(ThumbnailUri.AbsolutePath);
    #endregion File Stuff

    #region Drag and Drop Stuff

    private bool _isDragExpanded;

    public bool IsDragExpanded
    {
        get => _isDragExpanded;
        set
        {
            // IsExpanded is assigned even when this value did not change. Collapsing through a
            // drag is still blocked for categories and selected libraries.
            SetProperty(ref _isDragExpanded, value);
            IsExpanded = value;
        }
    }

    private bool _IsDropZoneHighlightVisible;

    public bool IsDropZoneHighlightVisible
    {
        get => _IsDropZoneHighlightVisible;
        set => SetProperty(ref _IsDropZoneHighlightVisible, value);
    }

    #endregion

    #region GUI Properties

    public int IndentWidth
    {
        get
        {
            // Only nodes at depth two or more, meaning they have a grandparent, are indented by
            // 14. Top-level nodes and their direct children get 0.
            if (Parent?.Parent != null)
            {
                return 14;
            }

            return 0;
        }
    }

    private bool _isSelected;

    public override bool IsSelected
    {
        get => _isSelected;
        set
        {
            // Categories and libraries cannot become selected, but deselecting is always accepted.
            // SelectionState is notified only when the stored value actually changes.
            if (value && (IsACategory || IsALibrary))
            {
                return;
            }

            if (SetProperty(ref _isSelected, value))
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
            if (SetProperty(ref _assetType, value))
            {
                OnPropertyChanged(nameof(DisplayDimensions));
                OnPropertyChanged(nameof(DisplayDuration));
                OnPropertyChanged(nameof(DisplayAudioThumbnail));
            }
        }
    }

    /// <summary>
    /// Video shows both dimensions and duration, Image shows only dimensions, Audio shows duration
    /// and the audio thumbnail, and every other type shows none of these.
    /// </summary>
    public bool DisplayDimensions => AssetType == AssetType.Video || AssetType == AssetType.Image;
    public bool DisplayDuration => AssetType == AssetType.Audio || AssetType == AssetType.Video;
    public bool DisplayAudioThumbnail => AssetType == AssetType.Audio;
    #endregion

    /// <summary>
    /// Walks up from item's Parent by reference, so the cost grows with the depth of item. A null
    /// item, or this node itself, gives false.
    /// </summary>
    public bool IsAnAncestor(AssetViewModel item)
    {
        if (item == null || ReferenceEquals(this, item))
        {
            return false;
        }

        var parent = item.Parent;
        while (parent != null)
        {
            if (ReferenceEquals(parent, this))
            {
                return true;
            }

            parent = parent.Parent;
        }

        return false;
    }

    private void ToggleIsExpanded()
    {
        IsExpanded = !IsExpanded;
    }

    /// <summary>
    /// Checks only strict ancestors, recursing up the Parent chain; this node's own IsSelected is
    /// ignored. A root node returns false.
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
}
