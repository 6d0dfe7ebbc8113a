/*
 * Keeps each media item's cursor image view models in step with the track and sets the indicator
 * diamond shown for each image. Track events add, remove or retime images. Playhead moves,
 * replacement-selection events and media selection changes all lead into UpdateActiveCursorImages,
 * which picks the image in effect at the playhead and marks the rest according to the replacement
 * type. Playhead and replacement-selection refreshes run only while the cursor tab is showing and
 * only for selected media, while a media selection change refreshes each id in the event directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.CursorImage;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles;
using InteropDependencies.Timeline.Tracks;
using Prism.Events;
using WPFCommonFiles.EditingState;
using WPFCommonFiles.Events;
using WPFSharedFiles.DataTypes;
using WPFTimeline.CustomCursor;
using WPFTimeline.Interfaces;
using WPFTimeline.Playhead;
using WPFTimeline.ViewModel.ViewModelBase;
using IEditingStateSignaller = WPFCommonFiles.EditingState.IEditingStateSignaller;

namespace WPFTimeline.CursorImage;

public class CursorImageModifier
{
    private readonly ITrack _trackGate;
    private readonly ICursorImageGate _cursorImageGate;
    private readonly IMediaProvider _mediaProvider;
    private readonly ICursorImageRetriever _cursorImageRetriever;
    private readonly IEditingStateSignaller _editingStateSignaller;
    private readonly IEventAggregator _eventAggregator;
    private readonly IPlayheadViewModel _playheadViewModel;
    private readonly ISelectionGate _selectionGate;

    public CursorImageModifier(ITrack trackGate, ICursorImageGate cursorImageGate, IMediaProvider mediaProvider, ICursorImageRetriever cursorImageRetriever, IEditingStateSignaller editingStateSignaller, IEventAggregator eventAggregator, IPlayheadViewModel playheadViewModel, ISelectionGate selectionGate)
    {
        _trackGate = trackGate ?? throw new ArgumentNullException(nameof(trackGate));
        _cursorImageGate = cursorImageGate ?? throw new ArgumentNullException(nameof(cursorImageGate));
        _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
        _cursorImageRetriever = cursorImageRetriever ?? throw new ArgumentNullException(nameof(cursorImageRetriever));
        _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        _playheadViewModel = playheadViewModel ?? throw new ArgumentNullException(nameof(playheadViewModel));
        _selectionGate = selectionGate ?? throw new ArgumentNullException(nameof(selectionGate));
        
        _trackGate.CursorImagesUpdated += OnCursorImagesUpdated;
        _trackGate.CursorImagesFrameChanged += OnCursorImagesFrameChanged;
        _eventAggregator.GetEvent<CursorImageReplaceSelectionChangedEvent>().Subscribe(_ => UpdateActiveCursorImagesIfNeeded());
        _playheadViewModel.PlayHeadChanged += OnPlayHeadChanged;
        _selectionGate.MediaSelectionChanged += OnMediaSelectionChanged;
    }

    /// <summary>
    /// Picks the image with the latest keyframe at or before the playhead, turning each keyframe
    /// into a global frame by adding the media's start frame. Example: start 100, keyframes 0 and
    /// 50, playhead 130 gives the first and playhead 150 the second. Returns null when the playhead
    /// is before every keyframe, and on equal keyframes the earlier one in the list wins.
    /// </summary>
    private ICursorImageViewModel? GetActiveCursorImage(IMediaViewModel media)
    {
        long currentFrame = _playheadViewModel.CurrentFrame;
        ICursorImageViewModel? activeCursorImage = null;
        long parametricFrame = long.MinValue;
        foreach (ICursorImageViewModel cursorImage in media.CursorImages)
        {
            var frame = media.MediaTimeDetails.GlobalStartFrame + cursorImage.KeyframeParametricFrame;
            if (currentFrame >= frame && cursorImage.KeyframeParametricFrame > parametricFrame)
            {
                activeCursorImage = cursorImage;
                parametricFrame = activeCursorImage.KeyframeParametricFrame;
            }
        }

        return activeCursorImage;
    }

    /// <summary>
    /// Sets the diamond of every image on the media: the active one is marked as the matched
    /// replacement, and each other one is either toggle-enabled or set to ToggleRemoveBlackHole
    /// depending on the replacement type.
    /// </summary>
    private void UpdateActiveCursorImages(IMediaViewModel media)
    {
        bool anyCursorImages = media.CursorImages.Any();
        if (!anyCursorImages)
        {
            return;
        }
        ICursorImageViewModel? activeCursorImage = GetActiveCursorImage(media);
        CursorImageReplacementType replacementType = _cursorImageGate.GetCursorImageReplacementType();
        foreach (ICursorImageViewModel cursorImage in media.CursorImages)
        {
            if (cursorImage == activeCursorImage)
            {
                cursorImage.CursorIndicatorDiamond = CursorIndicatorDiamondType.MatchedImageReplacement;
                continue;
            }
            bool toggleEnabled = false;
            // In Individual mode an image is enabled when it shares the active image's file path,
            // or when neither it nor the active image has a bitmap. With no active image, for
            // example, only images lacking a bitmap are enabled.
            if (replacementType == CursorImageReplacementType.Individual && 
                 (activeCursorImage != null && cursorImage.CursorFilenameImagePath == activeCursorImage.CursorFilenameImagePath || 
                  cursorImage.CursorImageBitmap == null && activeCursorImage?.CursorImageBitmap == null))
            {
                toggleEnabled = true;
            }
            else if (replacementType == CursorImageReplacementType.Blank)
            {
                toggleEnabled = true;
            }
            cursorImage.CursorIndicatorDiamond = toggleEnabled ? CursorIndicatorDiamondType.ToggleEnabled : CursorIndicatorDiamondType.ToggleRemoveBlackHole;
        }
    }

    private void OnPlayHeadChanged(object sender, PlayHeadEventArgs e)
    {
        UpdateActiveCursorImagesIfNeeded();
    }

    /// <summary>
    /// Both guards return early, so playhead moves and replacement-selection events do nothing
    /// while the cursor tab is hidden or nothing is selected.
    /// </summary>
    private void UpdateActiveCursorImagesIfNeeded()
    {
        if (!_editingStateSignaller.IsCursorTabShowing)
        {
            return;
        }
        List<IMediaViewModel> selectedMedia = _mediaProvider.SelectedMedia();
        bool anyMedia = selectedMedia.Any();
        if (!anyMedia)
        {
            return;
        }
        foreach (IMediaViewModel selectedMediaItem in selectedMedia)
        {
            UpdateActiveCursorImages(selectedMediaItem);
        }
    }


    /// <summary>
    /// Ignores ids for media the provider cannot find; otherwise the added and removed lists are
    /// merged into that media's images.
    /// </summary>
    private void OnCursorImagesUpdated(object sender, CursorImagesEventArgs e)
    {
        var media = _mediaProvider.MediaFromId(e.MediaId);
        if (media == null)
        {
            return;
        }
        UpdateCursorImages(media, e.AddedCursorImageInformation, e.RemovedCursorImageInformation);
    }

    #region CursorImageUpdated

    /// <summary>
    /// Joins the two parts of the global blank cursor id with a slash; it is read again for each
    /// added image when setting IsBlankCursor.
    /// </summary>
    private string BlankCursorImagePath
    {
        get
        {
            (string artName, string artPath) = _cursorImageGate.GlobalBlankCursorID();
            return artName + "/" + artPath;
        }
    }

    /// <summary>
    /// Works on a copy so the media's collection is replaced at most once. Removals must match
    /// keyframe id, parameter time and file path together, additions become new view models with
    /// their bitmaps loaded, and the result is sorted by parameter time before ReplaceRange.
    /// </summary>
    private void UpdateCursorImages(IMediaViewModel media, List<CursorImageInformation> addedCursorImageInformation, List<CursorImageInformation> removedCursorImageInformation)
    {
        ObservableRangeCollection<ICursorImageViewModel> tempCursorImages = new (media.CursorImages);
        var cursorImagesToRemove = tempCursorImages.Where(vm =>
            removedCursorImageInformation.Any(ci => 
                ci.Id == vm.KeyframeId && ci.ParameterTime == vm.KeyframeParameterTime 
                && ci.CursorFilenameImagePath == vm.CursorFilenameImagePath)).ToList();
        tempCursorImages.RemoveRange(cursorImagesToRemove);
        var cursorImagesToAdd = addedCursorImageInformation.Select(cursorImageInfo => new CursorImageViewModel(media.ProjectRatesProvider)
        {
            MediaId = media.MediaId,
            KeyframeId = cursorImageInfo.Id,
            KeyframeParameterTime = cursorImageInfo.ParameterTime,
            KeyframeParametricTime = cursorImageInfo.ParametricTime,
            CursorFilenameImagePath = cursorImageInfo.CursorFilenameImagePath,
            CursorImageBitmap = _cursorImageRetriever.GetImage(cursorImageInfo.CursorFilenameImagePath),
            IsBlankCursor = cursorImageInfo.CursorFilenameImagePath.Item2.Equals(BlankCursorImagePath)
        });
        tempCursorImages.AddRange(cursorImagesToAdd);
        var anyAddOrRemove = cursorImagesToAdd.Any() || cursorImagesToRemove.Any();
        // When nothing was added or removed, the collection is left untouched, but the diamonds
        // are still recomputed below.
        if (anyAddOrRemove)
        {
            var tempCursorImagesOrdered = tempCursorImages.OrderBy(civm => civm.KeyframeParameterTime);
            media.CursorImages.ReplaceRange(tempCursorImagesOrdered);
        }

        UpdateActiveCursorImages(media);
    }

    #endregion

    /// <summary>
    /// Only retimes images the media already has; information matching no image is skipped, and
    /// neither the order nor the diamonds are recomputed here.
    /// </summary>
    private void OnCursorImagesFrameChanged(object sender, CursorImagesFrameChangedEventArgs e)
    {
        var media = _mediaProvider.MediaFromId(e.MediaId);
        if (media == null)
        {
            return;
        }

        foreach (var information in e.ImageInformation)
        {
            var imageToModify = media.GetCursorImage(information);
            if (imageToModify != null)
            {
                imageToModify.KeyframeParameterTime = information.ParameterTime;
                imageToModify.KeyframeParametricTime = information.ParametricTime;
            }
        }
    }

    /// <summary>
    /// Unlike the playhead path, this refresh does not check whether the cursor tab is showing.
    /// </summary>
    private void OnMediaSelectionChanged(object sender, MediaSelectionChangedEventArgs e)
    {
        foreach (var mediaId in e.SelectedMediaIds)
        {
            IMediaViewModel? media = _mediaProvider.MediaFromId(mediaId);
            if (media != null)
            {
                UpdateActiveCursorImages(media);
            }
        }
    }
}
