/*
 * Represents one selectable cursor image, identified by its (packageId, cursorName) pair, together
 * with commands to apply, edit or delete it through the cursor image gate. It follows the
 * replacement type chosen elsewhere through CursorImageReplaceSelectionChangedEvent, and that
 * choice decides whether applying an already selected image calls the gate. Editing publishes
 * StartedEditingCustomCursorEvent, which the hotspot editor subscribes to. A successful delete
 * publishes DeletedCustomCursorEvent.
 */
using InteropDependencies.CursorImage;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WPFCommonFiles.Events;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorImageViewModel : BindableBase, ICursorImageViewModel
    {
        private readonly ICursorImageGate _cursorImageGate;
        private readonly IEventAggregator _eventAggregator;
        private readonly ICursorImageDialogDisplayer _cursorImageDialogDisplayer;
        private BitmapSource _imageBitmap;
        private bool _isSelected;
        private CursorImageReplacementType _currentImageReplacementType;
        private ICommand _changeCursorImagecommand;
        private ICommand _startEditingCursorImageCommand;
        private ICommand _deleteCursorImageCommand;
        private bool _canModify;

        public CursorImageViewModel(BitmapSource imageBitmap, in (string packageId, string cursorName) imageId, ICursorImageGate cursorImageGate, IEventAggregator eventAggregator, ICursorImageDialogDisplayer cursorImageDialogDisplayer)
        {
            ImageBitmap = imageBitmap;
            ImageId = imageId;
            // Only images in the "Custom" package can be modified.
            CanModify = ImageId.packageId == "Custom";
            _cursorImageGate = cursorImageGate ?? throw new ArgumentNullException(nameof(cursorImageGate));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _cursorImageDialogDisplayer = cursorImageDialogDisplayer ?? throw new ArgumentNullException(nameof(cursorImageDialogDisplayer));

            // Stores the latest replacement choice, published as an index and cast to the enum.
            // Before any event arrives, the field holds the enum's default value.
            _eventAggregator.GetEvent<CursorImageReplaceSelectionChangedEvent>().Subscribe(newReplacementTypeIndex => _currentImageReplacementType = (CursorImageReplacementType)newReplacementTypeIndex);

            // A null bitmap is allowed only for the global blank cursor id. This check needs
            // _cursorImageGate, so it must stay after the gate is assigned.
            if (imageBitmap is null && imageId != _cursorImageGate.GlobalBlankCursorID())
                throw new ArgumentNullException(nameof(imageBitmap));
        }

        public BitmapSource ImageBitmap
        {
            get => _imageBitmap;
            set => SetProperty(ref _imageBitmap, value);
        }

        public (string packageId, string cursorName) ImageId { get; }

        public bool IsBlankCursor => ImageId == _cursorImageGate.GlobalBlankCursorID();

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public ICommand ChangeCursorImageCommand => _changeCursorImagecommand ??= new DelegateCommand(ChangeCursorImage);

        private void ChangeCursorImage()
        {
            // An unselected image is always applied. A selected one is reapplied only when the
            // replacement type is CursorImageReplaceAssociated; otherwise the command does
            // nothing.
            if (!IsSelected || _currentImageReplacementType == CursorImageReplacementType.CursorImageReplaceAssociated)
                _cursorImageGate.ChangeCursorImage(ImageId.packageId, ImageId.cursorName);
        }

        public ICommand StartEditingCursorImageCommand => _startEditingCursorImageCommand ??= new DelegateCommand(StartEditingCursorImage);

        private void StartEditingCursorImage()
        {
            // Applies the image under the same rule before publishing, so the hotspot editor opens
            // for the image that was just applied.
            ChangeCursorImage();
            _eventAggregator.GetEvent<StartedEditingCustomCursorEvent>().Publish(ImageId);
        }

        public ICommand DeleteCursorImageCommand => _deleteCursorImageCommand ??= new DelegateCommand(DeleteCursorImage);

        private void DeleteCursorImage()
        {
            // Nothing happens unless the user confirms. The deleted event is published only when
            // the gate reports a successful removal.
            if (_cursorImageDialogDisplayer.ShowDeleteCursorImageConfirmation())
            {
                if (_cursorImageGate.RemoveCustomCursor(ImageId.packageId, ImageId.cursorName))
                {
                    _eventAggregator.GetEvent<DeletedCustomCursorEvent>().Publish(ImageId);
                }
            }
        }

        public bool CanModify
        {
            get => _canModify;
            set => SetProperty(ref _canModify, value);
        }
    }
}
