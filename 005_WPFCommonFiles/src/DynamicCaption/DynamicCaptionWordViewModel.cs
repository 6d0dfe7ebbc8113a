/*
 * Wraps one caption word model for binding in a transcript view, reading and writing its fields
 * directly and passing user edits, drags and selection to the caption gate. Edits made through
 * Text go to the gate and to analytics, while UpdateFromModel assigns fields with a flag raised so
 * that values coming from the model are not sent back. The frame position is derived from
 * parametric time and the project's duration per frame. It is re-announced when either of those
 * changes.
 */
using System;
using System.Windows;
using CamtasiaGeneration.Analytics;
using InteropDependencies;
using InteropDependencies.Analytics;
using InteropDependencies.DynamicCaption;
using SharedManagedTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using IAnalyticsGate = InteropDependencies.Analytics.IAnalyticsGate;

namespace WPFCommonFiles.DynamicCaption;

[System.Diagnostics.DebuggerDisplay("WordVM Id: {Id}; ParameterTime: {ParameterTime}; ParametricTime: {KeyframeParametricTime}")]
public class DynamicCaptionWordViewModel : ViewModelBase, IVirtualizingKeyframe
{
    private readonly ObjectId _mediaId;
    private readonly DynamicCaptionWord _wordObject;
    private readonly IDynamicCaptionGate _dynamicCaptionGate;
    private readonly IAnalyticsGate _analyticsGate;
    private readonly IProjectRatesProvider _projectRatesProvider;

    private bool _isClosestWordToPlayhead;
    private bool _isSelected;
    /// <summary>
    /// True while UpdateFromModel assigns values, so the Text setter stores them without calling
    /// the gate.
    /// </summary>
    private bool _updatingFromModel;

    public RelayCommand RemoveSelectedTranscriptWordsCommand { get; }
    public RelayCommand ConvertTextToGapCommand { get; }

    public DynamicCaptionWordViewModel(ObjectId mediaId, DynamicCaptionWord word, IDynamicCaptionGate dynamicCaptionGate, IAnalyticsGate analyticsGate, IProjectRatesProvider projectRatesProvider)
    {
        _dynamicCaptionGate = dynamicCaptionGate ?? throw new ArgumentNullException(nameof(dynamicCaptionGate));
        _mediaId = mediaId;
        _wordObject = word ?? throw new ArgumentNullException(nameof(word));
        _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));

        // The subscription is weak, so the rates provider does not keep this view model alive.
        WeakEventManager<IProjectRatesProvider, FrameRateChangedEventArgs>.AddHandler(_projectRatesProvider, "FrameRateChanged", OnFrameRateChanged);

        RemoveSelectedTranscriptWordsCommand = new RelayCommand(() => _dynamicCaptionGate.RemoveSelectedTranscriptWords());
        // Turns the word into a gap by sending the gate's gap token through the same text-change
        // call used for edits.
        ConvertTextToGapCommand = new RelayCommand(() => _dynamicCaptionGate.ChangeTranscriptionWordText(_mediaId, Id, _dynamicCaptionGate.GetSpeechToTextLibGapToken()));
    }

    public ObjectId Id
    {
        get => _wordObject.Id;
        set => _wordObject.Id = value;
    }

    public long ParameterTime
    {
        get => _wordObject.ParameterTime;
        set => _wordObject.ParameterTime = value;
    }

    public long KeyframeParametricTime
    {
        get => _wordObject.ParametricTime;
        set
        {
            _wordObject.ParametricTime = value;
            // KeyframeParametricFrame depends on this value, so its bindings are told to refresh;
            // no notification is raised for KeyframeParametricTime itself.
            OnPropertyChanged(nameof(KeyframeParametricFrame));
        }
    }

    private void OnFrameRateChanged(object sender, FrameRateChangedEventArgs e)
    {
        OnPropertyChanged(nameof(KeyframeParametricFrame));
    }

    /// <summary>
    /// Recomputed on every read, so it always uses the provider's current DurationPerFrame.
    /// </summary>
    public long KeyframeParametricFrame => TimeHelper.TimeUnitsToFrame(KeyframeParametricTime, _projectRatesProvider.DurationPerFrame);

    public bool IsClosestWordToPlayhead
    {
        get => _isClosestWordToPlayhead;
        set => SetProperty(ref _isClosestWordToPlayhead, value, nameof(IsClosestWordToPlayhead));
    }

    public string Text
    {
        get => _wordObject.Text;
        set
        {
            // An equal value returns early, with no gate call, analytics event or notification.
            if (_wordObject.Text != value)
            {
                _wordObject.Text = value;
                // Only user edits reach the gate and analytics; model refreshes are just stored
                // and announced.
                if (!_updatingFromModel)
                {
                    _dynamicCaptionGate.ChangeTranscriptionWordText(_mediaId, Id, _wordObject.Text);
                    _analyticsGate.Track(AnalyticsCategoryTypes.TranscriptionEdit, AnalyticsEventTypes.TextEditedInTranscript);
                }
                OnPropertyChanged(nameof(Text));
            }
        }
    }

    public bool IsGapToken
    {
        get => _wordObject.IsGapToken;
        set
        {
            _wordObject.IsGapToken = value;
            OnPropertyChanged(nameof(IsGapToken));
        }
    }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value, nameof(IsSelected));
    }

    public void UpdateFromModel(string text, long parameterTime, long keyframeParameterTime, bool isGapToken)
    {
        // The flag is set for the duration of these assignments. ParameterTime raises no change
        // notification.
        ValueRestorer.CallAction(ref _updatingFromModel, () =>
        {
            _updatingFromModel = true;
            Text = text;
            ParameterTime = parameterTime;
            KeyframeParametricTime = keyframeParameterTime;
            IsGapToken = isGapToken;
        });
    }

    public void StartDrag()
    {
        _dynamicCaptionGate.StartDrag();
    }

    public void UpdateDrag(double delta)
    {
        // A zero delta makes no gate call.
        if (delta == 0)
        {
            return;
        }
        // The delta is in frames and becomes time units when multiplied by DurationPerFrame and
        // truncated. For example, with 1000 units per frame, a delta of 2.5 from time 10000 gives
        // a target of 12500. The checked context makes an overflowing cast or sum throw instead of
        // wrapping.
        _dynamicCaptionGate.UpdateDrag(_mediaId, Id, KeyframeParametricTime, checked(KeyframeParametricTime + (long)(delta * _projectRatesProvider.DurationPerFrame)));
    }

    public void EndDrag()
    {
        _dynamicCaptionGate.EndDrag();
    }

    public void SetIsSelected(bool isSelected, ObjectId mediaId)
    {
        // This does not set IsSelected. It asks the gate to select using the given media id, not
        // _mediaId.
        _dynamicCaptionGate.SelectTranscriptWord(Id, mediaId, isSelected, false);
    }
}
