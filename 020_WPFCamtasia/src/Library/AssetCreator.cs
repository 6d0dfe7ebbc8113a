/*
 * Turns the current selection into a new library asset. It reads media ids from the selection,
 * proposes a unique default name and shows the add-to-library dialog. On confirmation, it asks the
 * library gate to create the asset in the chosen folder on disk and records an analytics event.
 * Nothing happens when the selection is empty, the dialog is not confirmed, or the chosen library
 * yields no disk path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using InteropDependencies.AssetLibrary;
using SharedManagedTypes;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Library;
using WPFElementsRes.Properties;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFCamtasia.Library
{
	public class AssetCreator : IAssetCreator
    {
		private readonly IAssetLibraryGate _assetLibraryGate;
		private readonly IMediaProvider _mediaProvider;
		private readonly ILibraryFileManager _libraryFileManager;
		private readonly ILibraryDialogDisplayer _libraryDialogDisplayer;
		private readonly StopTextEditingFunction _stopTextEditingFunction;
		private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;

		public AssetCreator(
            IAssetLibraryGate assetLibraryGate,
            IMediaProvider mediaProvider,
            ILibraryFileManager libraryFileManager,
            ILibraryDialogDisplayer libraryDialogDisplayer,
            StopTextEditingFunction stopTextEditingFunction,
            IProjectAnalyticsEventTracker projectAnalyticsEventTracker)
        {
			_assetLibraryGate = assetLibraryGate ?? throw new ArgumentNullException(nameof(assetLibraryGate));
			_libraryFileManager = libraryFileManager ?? throw new ArgumentNullException(nameof(libraryFileManager));
			_libraryDialogDisplayer = libraryDialogDisplayer ?? throw new ArgumentNullException(nameof(libraryDialogDisplayer));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
			_stopTextEditingFunction = stopTextEditingFunction ?? throw new ArgumentNullException(nameof(stopTextEditingFunction));
			_projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(projectAnalyticsEventTracker));
		}

        public void CreateAssetFromSelection(AssetViewModel libraryViewModel, IEnumerable<AssetViewModel> userLibraries)
		{
			var assetIds = _assetLibraryGate.GetMediaIdsFromSelection();
			if (assetIds == null || !assetIds.Any())
			{
				return;
			}

			// True if at least one selected media item is visual. It is handed to the dialog
			// displayer along with the proposed name.
			var includeVisualItems = assetIds.Any(mediaID => _mediaProvider.MediaFromId(mediaID).IsVisual);
			var initialAssetName = GetInitialAssetNameFromSelection(libraryViewModel, assetIds);
			var response = _libraryDialogDisplayer.ShowAddToLibraryDialog(userLibraries, libraryViewModel, initialAssetName,includeVisualItems);
			if (response.Result)
			{
				// A null LibraryVM passes a null item path here. A null folder path then aborts
				// before text editing is stopped or anything is created.
				var folderPath = _libraryFileManager.FullDiskPath(response.LibraryVM?.FullItemPath);
				if (folderPath == null)
				{
					return;
				}
				// Runs only once a folder path is known, so a cancelled or unresolved dialog
				// leaves text editing untouched.
				_stopTextEditingFunction();
				_assetLibraryGate.CreateAssetFromSelection(folderPath,response.Name, response.ShouldUseCanvasSize);
				_projectAnalyticsEventTracker.AddedNewLibraryItem();
			}
		}

        /// <summary>
        /// Picks the base name as follows: one online item uses its host's display name; one
        /// offline item uses the unsupported-annotation string; two or more items use the
        /// media-group string. The result is then made unique against the full item names of the
        /// library's direct children only.
        /// </summary>
        private string GetInitialAssetNameFromSelection(AssetViewModel libraryViewModel, IEnumerable<ObjectId> assetIds)
        {
            var name = string.Empty;
            if (assetIds.Count() == 1)
            {
                var mediaVM = _mediaProvider.MediaFromId(assetIds.First());

                if (mediaVM.IsOnline)
                {
                    name = mediaVM.MediaHostViewModel.DisplayName;
                }
                else
                {
                    name = Resources.IDS_Annotation_Unsupported;
                }
            }
            else
            {
                name = Resources.IDS_Media_Group;
            }

            return UniqueNameFromCollectionGenerator.GetUniqueFileName(name,libraryViewModel.Children.Select(c => c.FullItemName));
        }
	}
}
