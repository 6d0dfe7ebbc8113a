/*
 * Represents one caption for binding: its time range, full duration, rich text, selection and edit
 * flags, and the commands that act on it. Times are held in project time units, and the frame
 * properties are computed from them on each read using the rates provider's DurationPerFrame. They
 * are re-announced when StartTime, EndTime, Duration or the frame rate changes. Setting Duration
 * or RichText sends the new value out, Duration to the owning CaptionsViewModel and RichText to
 * the captions gate, in both cases with the media id and keyframe id. Each command is built on
 * first access and cached, and most of them delegate to the manager or the gate.
 */
using InteropDependencies;
using InteropDependencies.Captions;
using InteropDependencies.Project;
using Prism.Mvvm;
using SharedManagedTypes;
using System;
using System.Windows;
using System.Windows.Input;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;

namespace WPFCamtasia.ViewModel
{
  /// <summary>
  /// ControlCommandCombiner satisfies IControlCommandCombinerProvider by returning the combiner
  /// injected in the constructor.
  /// </summary>
  public class CaptionViewModel : BindableBase, IControlCommandCombinerProvider
  {
    /// <summary>
    /// Together with _captionKeyframeId, this id is passed to every gate and manager call that
    /// changes or merges this caption.
    /// </summary>
    private ObjectId _captionableMediaId;
    private ObjectId _captionKeyframeId;
    private long _startTime;
    private long _endTime;
    private long _duration;
    private RichText _richText;
    private bool _isSelected;
    private bool _isEditable;
    private bool _focusRichText;
    private bool _addAfter;
    private bool _textSelectionBold;
    private bool _textSelectionItalicize;
    private CaptionMode _captionMode;
    private readonly ICaptionsGate _captionsGate;
    private ICommand _selectAndFocusCaptionCommand;
    private ICommand _movePlayheadToStartOfCaptionCommand;
    /// <summary>
    /// Starts at -1 so SplitButtonVisibility stays Collapsed until a positive index is assigned.
    /// </summary>
    private int _splitIndex = -1;
    private ICommand _splitTextCommand;
    private ICommand _splitTextAtPlayheadCommand;
    private ICommand _deleteCaptionTextCommand;
    private ICommand _mergeCaptionWithPreviousCommand;
    private readonly IControlCommandCombiner _controlCommandCombiner;

    public CaptionsViewModel CaptionManager { get; }
    public IProjectRatesProvider ProjectRatesProvider { get; }

    public CaptionViewModel(CaptionsViewModel captionManager, ICaptionsGate captionsGate, 
      IControlCommandCombiner controlCommandCombiner, IProjectRatesProvider projectRatesProvider)
    {
      CaptionManager = captionManager;
      _captionsGate = captionsGate;
      _controlCommandCombiner = controlCommandCombiner;
      // Only the rates provider is null-checked, because every frame and seconds getter
      // dereferences it.
      ProjectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
      // WeakEventManager holds this handler weakly, so the provider's FrameRateChanged event does
      // not by itself keep this view model alive.
      WeakEventManager<IProjectRatesProvider, FrameRateChangedEventArgs>.AddHandler(ProjectRatesProvider, nameof(IProjectRatesProvider.FrameRateChanged), OnFrameRateChanged);
    }

    /// <summary>
    /// A frame-rate change leaves the stored time units alone but changes their frame equivalents,
    /// so the frame-based properties are re-announced.
    /// </summary>
    private void OnFrameRateChanged(object sender, FrameRateChangedEventArgs e)
    {
      RaisePropertyChanged(nameof(StartFrame));
      RaisePropertyChanged(nameof(EndFrame));
      RaisePropertyChanged(nameof(DurationInFrames));
    }

    public ObjectId CaptionableMediaId
    {
      get => _captionableMediaId;
      set => SetProperty(ref _captionableMediaId, value, nameof(CaptionableMediaId));
    }

    public ObjectId CaptionKeyframeId
    {
      get => _captionKeyframeId;
      set => SetProperty(ref _captionKeyframeId, value, nameof(CaptionKeyframeId));
    }

    public long StartTime
    {
      get => _startTime; 
      set
      {
        // SetProperty returns false when the value is unchanged, so the dependent frame properties
        // are only re-raised on a real change.
        if (SetProperty(ref _startTime, value, nameof(StartTime)))
        {
          RaisePropertyChanged("StartFrame");
          RaisePropertyChanged("VisibleDurationInFrames");
        }
      }
    }

    /// <summary>
    /// Recomputed on every read from StartTime and the current per-frame duration, so it has no
    /// backing field.
    /// </summary>
    public long StartFrame => TimeHelper.TimeUnitsToFrame(StartTime, ProjectRatesProvider.DurationPerFrame);

    public long EndTime
    {
      get => _endTime; 
      set
      {
        if (SetProperty(ref _endTime, value, nameof(EndTime)))
        {
          // EndFrame and VisibleDurationInFrames both depend on EndTime, so both are re-notified
          // when EndTime changes.
          RaisePropertyChanged("EndFrame");
          RaisePropertyChanged("VisibleDurationInFrames");
        }
      }
    }

    public long EndFrame => TimeHelper.TimeUnitsToFrame(EndTime, ProjectRatesProvider.DurationPerFrame);

    /// <summary>
    /// Duration of the entire caption in time units, regardless of its visibility
    /// </summary>
    public long Duration
    {
      get => _duration;
      set
      {
        if (SetProperty(ref _duration, value, nameof(Duration)))
        {
          RaisePropertyChanged(nameof(DurationInFrames));
          RaisePropertyChanged(nameof(FullDurationInSeconds));
          RaisePropertyChanged("SplitButtonVisibility");

          // While the manager reports IsUIUpdating, the new value only updates this view model and
          // is not sent back through ChangeCaptionDuration.
          if (!CaptionManager.IsUIUpdating)
            CaptionManager.ChangeCaptionDuration(CaptionableMediaId, CaptionKeyframeId, value);
        }
      }
    }

    /// <summary>
    /// Duration of the entire caption in frames, regardless of its visibility
    /// </summary>
    public long DurationInFrames => TimeHelper.TimeUnitsToFrame(Duration, ProjectRatesProvider.DurationPerFrame);

    /// <summary>
    /// Duration of the *entire* caption in seconds
    /// </summary>
    public double FullDurationInSeconds
    {
      get
      {
        // Derived from Duration in time units using the project's edit rate.
        return TimeHelper.ConvertFromTimeUnitsToSeconds(Duration, ProjectRatesProvider.EditRate, 1);
      }

      set
      {
        // Assigns through Duration rather than the field, so the frame and visibility
        // notifications and the manager update in the Duration setter also run for edits made in
        // seconds.
        var newValue = TimeHelper.ConvertFromSecondsToTimeUnits(value, ProjectRatesProvider.EditRate);
        Duration = newValue;
      }
    }

    /// <summary>
    /// Duration of the *visible* portion of the caption in frames
    /// </summary>
    public long VisibleDurationInFrames => checked(EndFrame - StartFrame);

    public RichText RichText
    {
      get => _richText; 
      set
      {
        if (SetProperty(ref _richText, value, nameof(RichText)))
        {
          // The gate receives the text only when it differs from the stored value, and it does so
          // before IsTextEmpty is re-raised.
          _captionsGate.ChangeCaptionText(CaptionableMediaId, CaptionKeyframeId, value);
          RaisePropertyChanged(nameof(IsTextEmpty));
        }
      }
    }

    /// <summary>
    /// Helper property so outside classes (namely things that clean up captions)
    /// can check if a caption is completely empty without 
    /// having to know anything about the RichText.
    /// This property helps simplify RichText usage.
    /// </summary>
    public bool IsTextEmpty => string.IsNullOrEmpty(RichText.Text);

    public bool IsSelected
    {
      get => _isSelected; 
      set => SetProperty(ref _isSelected, value, nameof(IsSelected));
    }

    public int SplitIndex
    {
      get => _splitIndex; 
      set
      {
        if (SetProperty(ref _splitIndex, value, nameof(SplitIndex)))
          RaisePropertyChanged("SplitButtonVisibility");
      }
    }

    public bool IsEditable
    {
      get => _isEditable; 
      set => SetProperty(ref _isEditable, value, nameof(IsEditable));
    }

    public bool FocusRichText
    {
      get => _focusRichText; 
      set => SetProperty(ref _focusRichText, value, nameof(FocusRichText));
    }

    public bool AddAfter
    {
      get => _addAfter; 
      set => SetProperty(ref _addAfter, value, nameof(AddAfter));
    }

    /// <summary>
    /// Collapsed when there is no positive split index or the visible span is one frame or less.
    /// For example, SplitIndex 3 with StartFrame 10 and EndFrame 11 gives a span of 1, so the
    /// button is Collapsed. EndFrame 12 gives a span of 2, so it is Visible. The span uses checked
    /// arithmetic, so an overflowing subtraction throws OverflowException.
    /// </summary>
    public Visibility SplitButtonVisibility
    {
      get
      {
        if (SplitIndex <= 0 || VisibleDurationInFrames <= 1)
          return Visibility.Collapsed;

        return Visibility.Visible;
      }
    }

    public bool TextSelectionBold
    {
      get => _textSelectionBold;
      set
      {
        // A change in bold state is reported to the font manager as a rich-text size change.
        if (SetProperty(ref _textSelectionBold, value, nameof(TextSelectionBold)))
          CaptionManager.CaptionsFontManager.OnRichTextSizeChanged(EventArgs.Empty);
      }
    }

    public bool TextSelectionItalicize
    {
      get => _textSelectionItalicize; 
      set
      {
        // Italic changes trigger the same font-manager notification as bold changes.
        if (SetProperty(ref _textSelectionItalicize, value, nameof(TextSelectionItalicize)))
          CaptionManager.CaptionsFontManager.OnRichTextSizeChanged(EventArgs.Empty);
      }
    }

    public CaptionMode CaptionMode
    {
      get => _captionMode; 
      set => SetProperty(ref _captionMode, value, nameof(CaptionMode));
    }

    /// <summary>
    /// Selection goes through the manager first, and then FocusRichText is set to true.
    /// </summary>
    private void SelectAndFocusCaption()
    {
      CaptionManager.SelectCaption(this);
      FocusRichText = true;
    }
    /// <summary>
    /// Executable only in Normal or Simple caption mode.
    /// </summary>
    public ICommand SelectAndFocusCaptionCommand => _selectAndFocusCaptionCommand ??
                                                    (_selectAndFocusCaptionCommand = new RelayCommand(
                                                      SelectAndFocusCaption,
                                                      () => CaptionMode == CaptionMode.Normal || CaptionMode == CaptionMode.Simple));

    private void MovePlayheadToStartOfCaption() {
      CaptionManager.MovePlayheadToStartOfCaption(this);
    }

    /// <summary>
    /// Executable only in Simple caption mode.
    /// </summary>
    public ICommand MovePlayheadToStartOfCaptionCommand => _movePlayheadToStartOfCaptionCommand ??
                                                    (_movePlayheadToStartOfCaptionCommand = new RelayCommand(
                                                      MovePlayheadToStartOfCaption, () => CaptionMode == CaptionMode.Simple));

    private void SplitText(object splitIndex)
    {
      // A boxed int command parameter is used as the split position. Any other parameter,
      // including null or a string such as "5", falls back to the SplitIndex property.
      CaptionManager.SplitText(this, splitIndex is int ? (int)splitIndex : SplitIndex);
    }

    /// <summary>
    /// The can-execute predicate returns true for every parameter.
    /// </summary>
    public ICommand SplitTextCommand => _splitTextCommand ??
                                        (_splitTextCommand = new RelayCommand<object>(
                                          index => { SplitText(index); }, index => true));

    private void SplitTextAtPlayhead(int splitIndex)
    {
      // An index of 0 moves the caption's start to the playhead instead of splitting at the
      // playhead.
      if (splitIndex == 0)
        CaptionManager.MoveStartOfCaptionToPlayhead(this);
      else
        CaptionManager.SplitTextAtPlayhead(this, splitIndex);
    }

    public ICommand SplitTextAtPlayheadCommand => _splitTextAtPlayheadCommand ??
                                                  (_splitTextAtPlayheadCommand = new RelayCommand<int>(
                                                    SplitTextAtPlayhead, index => true));

    private void DeleteCaptionText()
    {
      // Sends an empty RichText straight to the gate without assigning the RichText property, so
      // _richText and IsTextEmpty are not changed here.
      _captionsGate.ChangeCaptionText(CaptionableMediaId, CaptionKeyframeId, new RichText());
    }

    /// <summary>
    /// Requires the caption to be editable and its current text to be non-empty.
    /// </summary>
    private bool CanDeleteCaptionText => IsEditable && !string.IsNullOrEmpty(RichText.Text);

    public ICommand DeleteCaptionTextCommand => _deleteCaptionTextCommand ??
                                                (_deleteCaptionTextCommand = new RelayCommand(
                                                  DeleteCaptionText,
                                                  () => CanDeleteCaptionText));

    private void MergeCaptionWithPrevious()
    {
      _captionsGate.MergeCaptionWithPrevious(CaptionableMediaId, CaptionKeyframeId);
    }

    /// <summary>
    /// Each evaluation asks the gate whether this caption can merge with the previous one.
    /// </summary>
    private bool CanMergeCaptionWithPrevious => _captionsGate.CanMergeWithPreviousCaption(CaptionableMediaId, CaptionKeyframeId);

    /// <summary>
    /// Built as an ActionCommand, with both the execute and can-execute delegates going to the
    /// captions gate.
    /// </summary>
    public ICommand MergeCaptionWithPreviousCommand => _mergeCaptionWithPreviousCommand ??
                                                       (_mergeCaptionWithPreviousCommand = new WPFCommonViewModel.Command.ActionCommand(
                                                         MergeCaptionWithPrevious,
                                                       () => CanMergeCaptionWithPrevious));

    public IControlCommandCombiner ControlCommandCombiner => _controlCommandCombiner;
  }
}
