/*
 * Lists the cursor images of the selected pack for the properties panel and keeps the selection in
 * step with the editor. Each UpdateUI reads the replacement type and the selected image id from
 * the cursor image gate; setting the pack name reloads the images from the bitmap store, and then
 * each image's selected flag is set by comparing ids. Custom cursor events change both the bitmap
 * store and the shown list, so the two agree between reloads.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies.CursorImage;
using Prism.Events;
using Prism.Mvvm;
using WPFCommonFiles.EventArguments;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;
using PropertiesPanel = InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// The cursor images of one cursor pack to pick a replacement from, and how the replacement
    /// applies. The selected image is the one the cursor image gate reports; custom cursors added
    /// or deleted are added to or removed from the images.
    /// </summary>
    public class CursorSelectionViewModel : BindableBase, ICursorSelectionViewModel
    {
        private readonly IEditorInterop _editorGate;
        private readonly ICursorBitmapImages _cursorBitmapImages;
        private readonly IEventAggregator _eventAggregator;
        private readonly ICursorImageDialogDisplayer _cursorImageDialogDisplayer;
        private string _selectedCursorPackName;
        private CursorImageReplacementType _selectedReplacementType;

        public CursorSelectionViewModel(IEditorInterop editorGate,
                                        ICursorBitmapImages cursorBitmapImages,
                                        IEventAggregator eventAggregator,
                                        ICursorImageDialogDisplayer cursorImageDialogDisplayer)
        {
            _editorGate = editorGate ?? throw new ArgumentNullException(nameof(editorGate));
            _cursorBitmapImages = cursorBitmapImages ?? throw new ArgumentNullException(nameof(cursorBitmapImages));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _cursorImageDialogDisplayer = cursorImageDialogDisplayer ?? throw new ArgumentNullException(nameof(cursorImageDialogDisplayer));

            // Under Prism's default subscribe options the handlers run on the publisher's thread,
            // and CursorImages is changed there.
            _eventAggregator.GetEvent<AddedCustomCursorEvent>().Subscribe(OnCustomCursorAdded);
            _eventAggregator.GetEvent<DeletedCustomCursorEvent>().Subscribe(OnCustomCursorDeleted);
        }

        public ObservableCollection<ICursorImageViewModel> CursorImages { get; } = new ObservableCollection<ICursorImageViewModel>();

        public string SelectedCursorPackName
        {
            get => _selectedCursorPackName;
            set
            {
                // SetProperty returns false for an unchanged name, so the same pack is not
                // reloaded and its image view models are kept.
                if (SetProperty(ref _selectedCursorPackName, value))
                {
                    LoadCursorImages();
                }
            }
        }

        /// <summary>
        /// A change is published so the cursor images and the timeline apply the new kind.
        /// </summary>
        public CursorImageReplacementType SelectedReplacementType
        {
            get => _selectedReplacementType;
            set
            {
                if (SetProperty(ref _selectedReplacementType, value))
                {
                    // Published only on a real change, with the enum sent as its int value.
                    _eventAggregator.GetEvent<CursorImageReplaceSelectionChangedEvent>().Publish((int)value);
                }
            }
        }

        public void UpdateUI(PropertiesPanel.UpdateUIEventArgs e)
        {
            var cursorImageGate = _editorGate.GetCursorImageGate();
            // Setting the type here publishes the change event only when it differs from the last
            // one.
            SelectedReplacementType = cursorImageGate.GetCursorImageReplacementType();

            // The gate names the selected image by its pack and cursor name.
            var selectedImageId = cursorImageGate.GetCursorImageId();
            // The pack name is set first, so that a new pack rebuilds CursorImages before the loop
            // below marks the selected image.
            SelectedCursorPackName = selectedImageId.fileName;
            foreach (var cursorImage in CursorImages)
            {
                // Tuple equality compares both pack and cursor name; matching images are selected
                // and every other image is cleared.
                cursorImage.IsSelected = cursorImage.ImageId == selectedImageId;
            }
        }

        private void LoadCursorImages()
        {
            // Cleared first, so a pack with no images leaves an empty list.
            CursorImages.Clear();
            foreach (var (cursorName, bitmap) in _cursorBitmapImages.GetAllImages(SelectedCursorPackName))
            {
                CursorImages.Add(CreateCursorImage(SelectedCursorPackName, cursorName, bitmap));
            }
        }

        private CursorImageViewModel CreateCursorImage(string cursorPackName, string cursorName, System.Windows.Media.Imaging.BitmapSource bitmap)
        {
            // Each image gets the gate the editor returns at the time it is created.
            return new CursorImageViewModel(bitmap, (cursorPackName, cursorName), _editorGate.GetCursorImageGate(), _eventAggregator, _cursorImageDialogDisplayer);
        }

        private void OnCustomCursorAdded(CustomCursorAddedEventArgs args)
        {
            _cursorBitmapImages.AddCursor(args.CursorPackName, args.CursorName, args.Bitmap);
            // Only a cursor in the shown pack joins the list; other packs get it from the store on
            // their next load.
            if (args.CursorPackName == SelectedCursorPackName)
            {
                CursorImages.Add(CreateCursorImage(args.CursorPackName, args.CursorName, args.Bitmap));
            }
        }

        private void OnCustomCursorDeleted((string packageId, string cursorName) imageId)
        {
            _cursorBitmapImages.RemoveCursor(imageId.packageId, imageId.cursorName);
            // ToList copies the matches so that removing them does not change the collection being
            // enumerated.
            foreach (var cursorImage in CursorImages.Where(ci => ci.ImageId == imageId).ToList())
            {
                CursorImages.Remove(cursorImage);
            }
        }
    }
}
