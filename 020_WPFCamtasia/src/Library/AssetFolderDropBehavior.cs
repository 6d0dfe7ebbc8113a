/*
 * Handles drag-and-drop for an element in the library view. Its data context is either the library
 * view model (the background) or an asset view model (folder, media, library or category item).
 * DragEnter highlights the drop zone, marks drag-over state and starts an 800 ms timer that
 * drag-expands a collapsed folder. DragLeave undoes the highlight and, for folders, starts a 400
 * ms timer that collapses a drag-expanded folder unless the mouse is still over it or below it.
 * Drop either moves the library selection or imports files from Explorer, then clears all drop
 * highlights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using InteropDependencies.Media;
using Routines;
using WPFCamtasia.ViewModel;
using WPFCommonFiles;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Library;
using WPFCommonFiles.ViewModel;
using WPFCommonControls.ExtensionMethods;

namespace WPFCamtasia.Library
{
	public class AssetFolderDropBehavior : Behavior<FrameworkElement>
	{
		/// <summary>
		/// Stays null until Loaded resolves it. Once set, it is kept for the lifetime of the
		/// behavior.
		/// </summary>
		private LibraryViewModel _libraryVM;
		private readonly DelayTimer _folderCollapseTimer;
		private readonly DelayTimer _folderExpandTimer;

		/// <summary>
		/// Wraps a DispatcherTimer so ticks run on the UI thread. The timer keeps ticking every
		/// interval until Stop is called.
		/// </summary>
		public class DelayTimer
		{
			private readonly DispatcherTimer _timer;
			public DelayTimer(int intervalInMsec, EventHandler tickHandler)
			{
				_timer = new DispatcherTimer();
				_timer.Interval = TimeSpan.FromMilliseconds(intervalInMsec);
				_timer.Tick += tickHandler;
			}

			public void Start()
			{
				_timer.Start();
			}

			public void Stop()
			{
				_timer.Stop();
			}
		}

		private AssetViewModel AssetVM => AssociatedObject.DataContext as AssetViewModel;
		private bool IsAttachedToLibraryBackground => AssociatedObject.DataContext is LibraryViewModel;
		
		/// <summary>
		/// True when the data context's text equals the DisconnectedItem marker. Every drag handler
		/// returns on this before touching AssetVM or the library view model.
		/// </summary>
		private bool IsDisconnectedObject => AssociatedObject.DataContext.ToString() == NeverTranslateNS.NeverTranslateClass.NeverTranslate("DisconnectedItem");

		public AssetFolderDropBehavior()
		{
			// The collapse timer fires after 400 ms and the expand timer after 800 ms.
			_folderCollapseTimer = new DelayTimer(400, FolderCollapseTimerTick);
			_folderExpandTimer = new DelayTimer(800, FolderExpandTimerTick);
		}

		protected override void OnAttached()
		{
			AssociatedObject.Drop += Drop;
			AssociatedObject.DragOver += DragOver;
			AssociatedObject.DragEnter += DragEnter;
			AssociatedObject.DragLeave += DragLeave;

			// Behaviors are attached before Visual Tree nodes are populated,
			//	so we can't resolve MainWindow until the Loaded event defineds
			AssociatedObject.Loaded += OnLoaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			ResolveLibraryViewModel();
		}

		/// <summary>
		/// Tries three sources in order: the cached value, the element's own data context, then the
		/// data context of the LibraryTreeView ancestor. If none yields a LibraryViewModel, it
		/// throws InvalidOperationException.
		/// </summary>
		private void ResolveLibraryViewModel()
		{
			if (_libraryVM != null)
			{
				return;
			}

			// First try the DataContext
			_libraryVM = AssociatedObject.DataContext as LibraryViewModel;
			if (_libraryVM != null)
			{
				return;
			}
			
			// Sometimes, the asset has its own DataContext
			// In that case, grab it from the library tree
			var libraryTree = this.AssociatedObject.FindVisualAncestor<TreeView>(ancestor => {
				return (ancestor as TreeView).Name == NeverTranslateNS.NeverTranslateClass.NeverTranslate("LibraryTreeView");
			});
			_libraryVM = libraryTree?.DataContext as LibraryViewModel;
			if (_libraryVM != null)
			{
				return;
			}

			if (_libraryVM == null)
			{
				throw new InvalidOperationException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Unable to resolve the library ViewModel from AssetFolderDropBehavior"));
			}
		}

		private void DelayCollapseFolder()
		{
			if (AssetVM == null)
			{
				return;
			}
			_folderCollapseTimer.Start();
		}

		private void FolderCollapseTimerTick(object sender, EventArgs e)
		{
			// Stopped first so that one Start leads to at most one collapse.
			_folderCollapseTimer.Stop();
			if (AssetVM == null)
			{
				return;
			}

			var treeViewItem = AssociatedObject.FindVisualAncestor<TreeViewItem>();
			if (treeViewItem == null)
			{
				return;
			}

			// If the mouse moved out and then back into the folder within the timeout period
			// we don't want to collapse it (since the DragEnter event would have already fired)
			if (ShouldCollapseFolder(AssetVM, treeViewItem))
			{
				AssetVM.IsDragExpanded = false;
			}
		}

		/// <summary>
		/// Only items that are drag-expanded and visible collapse. A folder stays open while the
		/// mouse is inside its bounds or anywhere below its bottom edge. A non-folder item with a
		/// parent runs the same test against the enclosing folder's TreeViewItem.
		/// </summary>
		private bool ShouldCollapseFolder(AssetViewModel assetVM, TreeViewItem treeViewItem)
		{
			if (assetVM.IsDragExpanded == false)
			{
				return false;
			}
			if (treeViewItem.IsVisible == false)
			{
				return false;
			}
			if (assetVM.IsFolder)
			{
				// Need this special case to account for the fact that
				//	Folder TreeViewItems do not include the Media under it in their 
				//  descendant bounds (but Library and Category does)
				if (IsMouseInsideFolderBoundsOrBelow(treeViewItem))
				{
					return false;
				}
			}
			else if (assetVM.Parent != null)
			{
				// Starts from the item's visual parent, so the search looks above this item for
				// the enclosing TreeViewItem.
				var parentItem = VisualTreeHelper.GetParent(treeViewItem).FindVisualAncestor<TreeViewItem>();
				if (parentItem != null && IsMouseInsideFolderBoundsOrBelow(parentItem))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Bounds and mouse position share the folder's coordinate space. Example: with the bounds
		/// bottom at 24, a mouse Y of 60 counts as below and returns true. A mouse Y of 10 but an X
		/// past the right edge is neither inside nor below, so it returns false.
		/// </summary>
		private bool IsMouseInsideFolderBoundsOrBelow(TreeViewItem folder)
		{
			var folderUIBounds = VisualTreeHelper.GetDescendantBounds(folder);
			var mousePosInListItemSpace = folder.GetRelativeMousePosition();

			// below folder extends down to include the media
			var mouseBelowFolder = mousePosInListItemSpace.Y > folderUIBounds.Bottom;
			if (mouseBelowFolder)
			{
				return true;
			}
			var mouseInsideFolder = folderUIBounds.Contains(mousePosInListItemSpace);
			if (mouseInsideFolder)
			{
				return true;
			}

			return false;
		}

		private void Drop(object sender, DragEventArgs e)
		{
			if (IsDisconnectedObject)
			{
				return;
			}

			if (!IsValidDrag(e, AssociatedObject))
			{
				return;
			}

			// Drag-over state and both timers are cleared first, so a pending expand or collapse
			// cannot fire after the drop.
			IsDragOverLibrary = false;
			_folderExpandTimer.Stop();
			_folderCollapseTimer.Stop();

			var dropFolder = GetDropFolder();
			// The library check runs first, so a payload that qualifies as both kinds is handled
			// as a library move. On the background, the library view model receives null as the
			// target.
			if (IsValidLibraryDrag(e))
			{
				if (AssetVM != null)
				{
					AssetVM.SelectionState?.DropSelectedOntoItem(dropFolder);
				}
				else
				{
					_libraryVM.DropSelectedOntoItem(null);
				}
			}
			else if (IsValidExplorerDrag(e, AssociatedObject))
			{
				DropFilesFromExplorer(e, dropFolder);
			}
			_libraryVM.ClearAllDropZoneBorders();
			e.Effects = DragDropEffects.None;
			e.Handled = true;
		}

		/// <summary>
		/// A folder targets itself, a media item targets its parent, and the background targets the
		/// selected library, which may be null.
		/// </summary>
		private AssetViewModel GetDropFolder()
		{
			if (AssetVM != null)
			{
				return AssetVM.IsFolder
					? AssetVM
					: AssetVM.Parent;
			}
			return _libraryVM.SelectedLibrary;
		}

		private void DropFilesFromExplorer(DragEventArgs e, AssetViewModel targetAsset)
		{
			var mainWindow = AssociatedObject.FindVisualAncestor<MainWindow>();
			var mainWindowVM = mainWindow.DataContext as IMainWindowViewModel;

			var filesToAdd = new List<string>();
			var libzipFiles = new List<string>();
			// Each path is tested against both lists independently, so a path matching both tests
			// is added to both.
			foreach (var file in e.Data.GetData(DataFormats.FileDrop) as string[])
			{
				if (LibraryHelper.HasValidLibzipExtension(file))
				{
					libzipFiles.Add(file);
				}
				if (_libraryVM.IsValidAssetFileExtension(file))
				{
					filesToAdd.Add(file);
				}
			}

			if (filesToAdd.Any() && mainWindowVM != null && targetAsset != null)
			{
				// Asset files are added only when a drop folder exists; with no asset and no
				// selected library this target is null.
				mainWindowVM.DropFromExplorerToLibrary(filesToAdd, targetAsset.FullItemPath);
			}

			// Libzip imports go ahead even when no target folder exists.
			if (libzipFiles.Any() && mainWindowVM != null)
			{
				mainWindowVM.DropLibzipsFromExplorer(libzipFiles);
			}
		}

		/// <summary>
		/// Does not check IsValidDrag, so every leave clears the highlight and drag-over state.
		/// Stopping the expand timer here means passing over a folder in under 800 ms never expands
		/// it.
		/// </summary>
		private void DragLeave(object sender, DragEventArgs e)
		{
			if (IsDisconnectedObject)
			{
				return;
			}
			_folderExpandTimer.Stop();
			IsDragOverLibrary = false;
			ShowDropZoneHighlight(false);
			if (AssetVM != null && AssetVM.IsFolder)
			{
				DelayCollapseFolder();
			}
		}

		private void DragOver(object sender, DragEventArgs e)
		{
			if (IsDisconnectedObject)
			{
				return;
			}

			if (!IsValidDrag(e, AssociatedObject))
			{
				return;
			}
			// Only valid drags are marked handled; invalid ones keep routing to ancestors.
			e.Handled = true;
		}

		private void DragEnter(object sender, DragEventArgs e)
		{
			if (IsDisconnectedObject)
			{
				return;
			}

			if (!IsValidDrag(e, AssociatedObject))
			{
				return;
			}

			DelayExpandFolder();
			ShowDropZoneHighlight(true);
			IsDragOverLibrary = true;
			e.Handled = true;
		}

		private void DelayExpandFolder()
		{
			if (AssetVM == null)
			{
				return;
			}

			// A folder that is already expanded never gets IsDragExpanded set, so the collapse
			// logic will not close it afterwards.
			if (AssetVM.IsExpanded)
			{
				return;
			}
			if (AssetVM.IsFolder)
			{
				_folderExpandTimer.Start();
			}
		}

		private void FolderExpandTimerTick(object sender, EventArgs e)
		{
			if (AssetVM == null)
			{
				return;
			}
			
			_folderExpandTimer.Stop();
			AssetVM.IsDragExpanded = true;
		}

		/// <summary>
		/// Decides what lights up. The background lights the whole library, and library or category
		/// items light nothing. During a search, the whole library lights up. A folder lights
		/// itself. A media item lights its parent folder, or the whole library when that parent is
		/// a library.
		/// </summary>
		private void ShowDropZoneHighlight(bool show)
		{
			if (IsAttachedToLibraryBackground)
			{
				_libraryVM.IsDropZoneHighlightVisible = show;
				return;
			}
			
			if (AssetVM == null || AssetVM.IsALibrary || AssetVM.IsACategory)
			{
				return;
			}

			if (_libraryVM.SearchInProgress)
			{
				_libraryVM.IsDropZoneHighlightVisible = show;
				return;
			}

			if (AssetVM.IsFolder)
			{
				AssetVM.IsDropZoneHighlightVisible = show;
			}
			else if (AssetVM.Parent != null)
			{
				if (AssetVM.Parent.IsALibrary)
				{
					_libraryVM.IsDropZoneHighlightVisible = show;
				}
				else
				{
					AssetVM.Parent.IsDropZoneHighlightVisible = show;
				}
			}
		}

		/// <summary>
		/// Write-only. It routes the flag to the asset item when there is one, and to the library
		/// view model otherwise.
		/// </summary>
		private bool IsDragOverLibrary
		{
			set {
				if (IsDisconnectedObject)
				{
					return;
				}

				if (AssetVM != null)
				{
					AssetVM.IsDragOverAsset = value;
				}
				else
				{
					_libraryVM.IsDragOverLibrary = value;
				}
			}
		}

		private bool IsValidDrag(DragEventArgs e, FrameworkElement attachedElement)
		{
			return IsValidLibraryDrag(e) || IsValidExplorerDrag(e, attachedElement);
		}

		/// <summary>
		/// A library drag is recognized by a non-empty string payload that deserializes to a record
		/// whose source is the library. A missing or empty string returns false.
		/// </summary>
		private bool IsValidLibraryDrag(DragEventArgs e)
		{
			if (e.Data == null || e.Data.GetDataPresent(DataFormats.StringFormat) == false)
			{
				return false;
			}

			var rawData = e.Data.GetData(DataFormats.StringFormat) as string;
			if (string.IsNullOrEmpty(rawData))
			{
				return false;
			}

			var dragDataSerializer = new DragDataSerializer();
			var dragData = dragDataSerializer.Deserialize(rawData);
			return (dragData.DragSource == DragSource.Library);
		}

		/// <summary>
		/// Valid only when DragHelper accepts the element and at least one dropped path has an
		/// asset or libzip extension. For example, three paths of which only one is a libzip still
		/// count as valid.
		/// </summary>
		private bool IsValidExplorerDrag(DragEventArgs e, FrameworkElement attachedElement)
		{
			if (!DragHelper.IsValidExplorerDrag(attachedElement))
			{
				return false;
			}

			if (e.Data == null || !e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				return false;
			}

			var filenames = e.Data.GetData(DataFormats.FileDrop) as string[];
			return filenames.Where(file => _libraryVM.IsValidAssetFileExtension(file) || LibraryHelper.HasValidLibzipExtension(file)).Any();
		}
	}
}
