/*
 * Decides when media can be opened in Snagit from the timeline or from the media bin, and starts a
 * Snagit session when a command runs. Selection-change events from both sources lead to
 * UpdateProperties. It raises notifications for the two Show properties and refreshes the timeline
 * command's CanExecute. The selection lists are read from the providers on every access, so each
 * check sees the current selection. Each command records an analytics event and then asks the
 * session manager to create a session for the single selected file path.
 */
using InteropDependencies.MediaBin;
using WPFCommonFiles.Interfaces;
using NeverTranslateNS;
using SharedManagedTypes.SupportedFileExtensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using WPFCamtasia.MediaBin;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Snagit;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFCamtasia.Snagit
{
    public class EditInSnagitViewModel : ViewModelBase, IEditInSnagitViewModel
    {
        private readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;
        private readonly IMediaProvider _mediaProvider;
        private readonly ISnagXAnalyticsEventTracker _snagXAnalyticsEventTracker;
        private readonly ISnagitSessionManager _snagitSessionManager;
        private readonly WPFCommonFiles.Interfaces.ISelectionGate _selectionGate;
        private readonly IMediaBinViewModel _mediaBinViewModel;
        private readonly IMediaBinGate _mediaBinGate;

        public EditInSnagitViewModel(ISupportedFileExtensionChecker supportedFileExtensionChecker,
                                     IMediaProvider mediaProvider,
                                     ISnagXAnalyticsEventTracker snagXAnalyticsEventTracker,
                                     ISnagitSessionManager snagitSessionManager,
                                     WPFCommonFiles.Interfaces.ISelectionGate selectionGate,
                                     IMediaBinViewModel mediaBinViewModel,
                                     IMediaBinGate mediaBinGate)
        {
            _supportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
            _mediaProvider                 = mediaProvider                 ?? throw new ArgumentNullException(nameof(mediaProvider));
            _snagXAnalyticsEventTracker    = snagXAnalyticsEventTracker    ?? throw new ArgumentNullException(nameof(snagXAnalyticsEventTracker));
            _snagitSessionManager          = snagitSessionManager          ?? throw new ArgumentNullException(nameof(snagitSessionManager));
            _selectionGate                 = selectionGate                 ?? throw new ArgumentNullException(nameof(selectionGate));

            _mediaBinViewModel = mediaBinViewModel                         ?? throw new ArgumentNullException(nameof(mediaBinViewModel));
            _mediaBinGate      = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));

            // Only the timeline command has a CanExecute predicate; the media bin command checks
            // the selection count itself when it runs.
            EditInSnagitFromTimelineCommand = new ActionCommand(EditTimelineSourceInSnagit, CanEditSelectedMedia);
            EditInSnagitFromMediaBinCommand = new ActionCommand(EditMediaBinSourceInSnagit);

            // Both selection sources trigger the same refresh, so a change in either one
            // re-evaluates both menu entries.
            _selectionGate.MediaSelectionChanged += (_, _) => { UpdateProperties(); }; 
            _mediaBinViewModel.BinSelectionChanged += (_, _) => UpdateProperties();
        }


        public ActionCommand EditInSnagitFromTimelineCommand { get; }

        public ActionCommand EditInSnagitFromMediaBinCommand { get; }

        private ReadOnlyCollection<MediaSourceViewModel> _selectedBinItems => _mediaBinViewModel.SelectedItems;

        private List<IMediaViewModel> _selectedTimelineMedias => _mediaProvider.SelectedMedia();

        /// <summary>
        /// True when at least one selected timeline media passes the check, while the timeline
        /// command needs exactly one; for example, with two selected images of which one is
        /// editable, the entry shows but the command stays disabled.
        /// </summary>
        public bool ShowEditInSnagitTimeline => _selectedTimelineMedias.Any(CanEditMediaInSnagit);

        public bool ShowEditInSnagitMediaBin
        {
            get
            {
                // Only a single selected bin item qualifies; with zero or several items, or no
                // selection list, the entry is hidden.
                if (_selectedBinItems != null && 
                    _selectedBinItems.Count == 1)
                {
                    var item = _selectedBinItems.FirstOrDefault();
                    string extension = Path.GetExtension(item.ItemPath);
                    // The bin item must be online and an image collection, must not be a .pdf or
                    // .svg file (compared without regard to case) and must not be a collection
                    // that IsSnagxMediaCollection recognises.
                    return  item.IsOnline                                                                &&
                            item.ItemType == BinItemTypes.BinItemTypeImageCollection                     &&
                            !extension.Equals(".pdf", StringComparison.CurrentCultureIgnoreCase)         &&
                            !extension.Equals(".svg", StringComparison.CurrentCultureIgnoreCase)         &&
                            !_mediaBinGate.IsSnagxMediaCollection(item.ItemPath);
                }

                return false;
            }
        }

        private bool CanEditSelectedMedia()
        {
            return _selectedTimelineMedias.Count == 1 &&
                   CanEditMediaInSnagit(_selectedTimelineMedias.FirstOrDefault());
        }

        private bool CanEditMediaInSnagit(IMediaViewModel mediaViewModel)
        {
            // Besides type, online state and lock state, the extension must be a supported image
            // extension other than .pdf; unlike the bin check, .svg is not excluded here.
            string extension = Path.GetExtension(mediaViewModel?.FileName);

            return mediaViewModel.MediaType == InteropDependencies.Media.MediaTypes.BinItemTypeImageCollection &&
                   mediaViewModel.IsOnline                                                                     &&
                   !mediaViewModel.IsLocked                                                                    &&
                   _supportedFileExtensionChecker.IsImageExtensionSupported(extension)                         &&
                   !extension.Equals(".pdf", StringComparison.CurrentCultureIgnoreCase)                        &&
                   !_mediaBinGate.IsSnagxMediaCollection(mediaViewModel.FileName);
        }

        private void EditMediaBinSourceInSnagit()
        {
            // Checked when the command runs, because this command has no CanExecute predicate.
            if (_selectedBinItems.Count != 1)
            {
                return;
            }

            var sourceFilePath = _selectedBinItems.FirstOrDefault().ItemPath;

            // The analytics event is recorded before the session request, so it is logged even if
            // session creation throws.
            _snagXAnalyticsEventTracker.EditInSnagitStarted();

            _snagitSessionManager.CreateSnagitSession(sourceFilePath);
        }

        private void EditTimelineSourceInSnagit()
        {
            // Repeats only the single-item rule of CanEditSelectedMedia, not its other checks.
            var selectedMedias = _mediaProvider.SelectedMedia();
            if (selectedMedias.Count != 1)
            {
                return;
            }

            _snagXAnalyticsEventTracker.EditInSnagitStartedFromTimeline();

            string filePath = selectedMedias.FirstOrDefault().FileName;

            _snagitSessionManager.CreateSnagitSession(filePath);
        }

        private void UpdateProperties()
        {
            OnPropertyChanged(nameof(ShowEditInSnagitTimeline));
            OnPropertyChanged(nameof(ShowEditInSnagitMediaBin));

            // Only the timeline command is refreshed, since it is the only one with a CanExecute
            // predicate.
            UpdateCommandCanExecute();
        }

        private void UpdateCommandCanExecute()
        {
            EditInSnagitFromTimelineCommand?.RaiseCanExecuteChanged();
        }
    }
}
