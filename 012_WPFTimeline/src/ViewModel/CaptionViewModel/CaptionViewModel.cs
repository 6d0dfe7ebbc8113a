/*
 * Holds one caption's id, parent media, start time, text and selection state for binding, and
 * raises property change notifications as each is set. StartFrame is derived from StartTime and
 * the project's duration per frame. It is therefore re-announced both when StartTime changes and
 * when the frame rate changes. Split, merge and text deletion are handed to the caption manager,
 * with this caption as the argument.
 */
using System;
using System.Windows;
using Prism.Mvvm;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.Interfaces;
using InteropDependencies;
using SharedManagedTypes;
using WPFTimeline.ViewModel.MediaViewModel;

namespace WPFTimeline.ViewModel.CaptionViewModel;

public class CaptionViewModel : BindableBase
{
    private readonly IProjectRatesProvider _projectRatesProvider;

    private ObjectId _captionId;
    private MediaViewModel.MediaViewModel _parentMedia;
    private long _startTime;
    private string _text;
    private bool _isSelected;

    public CaptionViewModel(IPixelsPerFrameProvider pixelsPerFrameProvider, ICaptionManager captionManager, IProjectRatesProvider projectRatesProvider)
    {
        PixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
        CaptionManager = captionManager ?? throw new ArgumentNullException(nameof(captionManager));
        _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));

        // WeakEventManager subscribes without the rates provider holding a strong reference to
        // this view model, so the subscription does not by itself keep it alive.
        WeakEventManager<IProjectRatesProvider, WPFCommonFiles.ProjectEditRate.FrameRateChangedEventArgs>.AddHandler(_projectRatesProvider, nameof(IProjectRatesProvider.FrameRateChanged),
                                                                                                                     OnFrameRateChanged);
    }

    private void OnFrameRateChanged(object sender, WPFCommonFiles.ProjectEditRate.FrameRateChangedEventArgs e)
    {
        RaisePropertyChanged(nameof(StartFrame));
    }

    public IPixelsPerFrameProvider PixelsPerFrameProvider { get; }
    public ICaptionManager CaptionManager { get; }

    public ObjectId CaptionId
    {
        get { return _captionId; }

        set
        {
            this._captionId = value;
            RaisePropertyChanged(nameof(CaptionId));
        }
    }

    /// <summary>
    /// CaptionProvider files a caption under this media's MediaId when it is added, so this should
    /// be set before AddCaption.
    /// </summary>
    public MediaViewModel.MediaViewModel ParentCaptionMedia
    {
        get { return _parentMedia; }

        set
        {
            this._parentMedia = value;
            RaisePropertyChanged(nameof(ParentCaptionMedia));
        }
    }

    public long StartTime
    {
        get { return _startTime; }

        set
        {
            // SetProperty notifies StartTime only when the value changes, but StartFrame is
            // announced on every set.
            SetProperty(ref _startTime, value);
            RaisePropertyChanged(nameof(StartFrame));
        }
    }

    /// <summary>
    /// Recomputed on each read, so it follows both StartTime and the current frame rate without a
    /// stored copy.
    /// </summary>
    public long StartFrame => TimeHelper.TimeUnitsToFrame(StartTime, _projectRatesProvider.DurationPerFrame);
    
    public string Text
    {
        get { return _text; }

        set
        {
            this._text = value;
            RaisePropertyChanged(nameof(Text));
            // HasText depends on Text, so it is announced alongside it.
            RaisePropertyChanged(nameof(HasText));
        }
    }

    public bool HasText => !string.IsNullOrEmpty(Text);

    public bool IsSelected
    {
        get { return this._isSelected; }

        set
        {
            this._isSelected = value;
            RaisePropertyChanged(nameof(IsSelected));
        }
    }

    public void Split()
    {
        CaptionManager.SplitCaption(this);
    }

    public bool CanMergeWithPrevious()
    {
        return CaptionManager.CanMergeCaptionWithPrevious(this);
    }

    public void MergeWithPrevious()
    {
        CaptionManager.MergeCaptionWithPrevious(this);
    }

    public void DeleteText()
    {
        CaptionManager.DeleteCaptionText(this);
    }
}
