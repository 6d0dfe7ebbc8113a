/*
 * View model for the import tile. It implements ICursorImageViewModel, so it can appear where
 * image view models do, but it has no bitmap and an empty id. Import asks the user for a file,
 * adds it to the "Custom" pack through the gate, and then either publishes AddedCustomCursorEvent
 * or shows an import-failure dialog. That event makes the hotspot editor open for the new cursor
 * as a newly added one.
 */
using InteropDependencies.CursorImage;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WPFCommonFiles.EventArguments;
using WPFCommonFiles.Events;
using SharedManagedTypes.SupportedFileExtensions;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorImportButtonViewModel : BindableBase, ICursorImageViewModel
    {
        private readonly ICursorImageGate _cursorImageGate;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;
        private readonly IEventAggregator _eventAggregator;
        private readonly ICursorImageDialogDisplayer _cursorImageDialogDisplayer;
        private bool _isSelected;
        private ICommand _importCustomCursorsCommand;

        public CursorImportButtonViewModel(ICursorImageGate cursorImageGate, ISupportedFileExtensionFilterBuilder filterBuilder, IEventAggregator eventAggregator, ICursorImageDialogDisplayer cursorImageDialogDisplayer)
        {
            _cursorImageGate = cursorImageGate ?? throw new ArgumentNullException(nameof(cursorImageGate));
            _supportedFileExtensionFilterBuilder = filterBuilder ?? throw new ArgumentNullException(nameof(filterBuilder));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _cursorImageDialogDisplayer = cursorImageDialogDisplayer ?? throw new ArgumentNullException(nameof(cursorImageDialogDisplayer));
        }

        /// <summary>
        /// No bitmap and an empty id: this item names no cursor.
        /// </summary>
        public BitmapSource ImageBitmap => null;

        public (string packageId, string cursorName) ImageId => (string.Empty, string.Empty);

        public bool IsSelected
        {
            // The getter always returns false, whatever the setter stored.
            get => false; set => SetProperty(ref _isSelected, value);
        }

        public ICommand ImportCustomCursorsCommand => _importCustomCursorsCommand ??= new DelegateCommand(ImportCustomCursors);

        private void ImportCustomCursors()
        {
            var filepath = GetSelectedImageFile();
            // The gate is called even when the dialog was cancelled and the path is empty. A
            // non-empty path that does not yield a package id, a cursor id and a bitmap counts as
            // a failure.
            var (packageId, cursorId, bitmap) = _cursorImageGate.AddCustomCursorToCursorPack("Custom", filepath);

            if (!string.IsNullOrEmpty(packageId) && !string.IsNullOrEmpty(cursorId) && bitmap != null)
            {
                _eventAggregator.GetEvent<AddedCustomCursorEvent>().Publish(new CustomCursorAddedEventArgs(packageId, cursorId, bitmap));
            }
            else if (!string.IsNullOrEmpty(filepath))
            {
                _cursorImageDialogDisplayer.ShowFailedToImportCursorDialog(filepath);
            }
        }

        private string GetSelectedImageFile()
        {
            // The only pattern passed to the filter builder is a single gif pattern.
            string[] validFileExtensions = [NeverTranslateNS.NeverTranslateClass.NeverTranslate("*.gif")];
            var filterText = _supportedFileExtensionFilterBuilder.BuildImageFilterExtensions(validFileExtensions);

            OpenFileDialog fileDialog = new OpenFileDialog
                                        {
                                            Filter = filterText
                                        };
            // The dialog's result is ignored. FileName stays empty when the user cancels, and the
            // caller relies on that.
            fileDialog.ShowDialog();
            return fileDialog.FileName;
        }
    }
}
