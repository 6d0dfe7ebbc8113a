/*
 * Mirrors one engine track for the timeline UI, keeping its name, height, flags and matte mode.
 * Most setters only send a request through the track modifier and leave the field unchanged. The
 * engine then confirms the change through the On... methods, which update the field and raise
 * change notifications, including for the derived properties IsInvisible, IsNotEditable and
 * IsMatte. Height and the solo-visibility flags are the exception: they are set locally. Other
 * code sets IsInvisibleFromSolo and DoesMixerHaveSoloTracks directly.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using InteropDependencies;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.Command;
using WPFTimeline.TrackMatte;
using WPFTimeline.ViewModel.ViewModelBase;
using TransitionPosition = InteropDependencies.Transitions.TransitionPosition;

namespace WPFTimeline.ViewModel.TrackViewModel;

/// <summary>
/// One track reported by the engine's mixer. Edits go to the engine through the track modifier;
/// the engine's change events are applied back through the On... methods.
/// </summary>
public class TrackViewModel : WPFCommonViewModel.ViewModel.ViewModelBase, ITrackViewModel
{
    /// <summary>
    /// Route for every edit this track asks of the engine; none of the request setters touch their
    /// backing field.
    /// </summary>
    readonly ITrackModifier _trackModifier;
    int _trackIndex;
    double _height;
    string _trackName;
    bool _isHidden;
    bool _isLocked;
    bool _isMagnetic;
    bool _isSolo;
    bool _isInvisibleFromSolo;
    bool _doesMixerHaveSoloTracks;
    MatteModes _matteMode;
    TrackMatteAffiliations _trackMatteAffiliation;
    ICommand _toggleHideCommand;
    ICommand _toggleIsSoloCommand;

    /// <summary>
    /// Copies the track's starting state from the added-event args and throws ArgumentNullException
    /// if args, provider or modifier is null. IsInvisibleFromSolo, DoesMixerHaveSoloTracks and
    /// TrackMatteAffiliation start at their defaults because the args do not carry them.
    /// </summary>
    public TrackViewModel(TrackAddedEventArgs args, ITrackProvider trackProvider, ITrackModifier trackModifier)
    {
        if (args == null) throw new ArgumentNullException(nameof(args));
        TrackProvider = trackProvider ?? throw new ArgumentNullException(nameof(trackProvider));
        _trackModifier = trackModifier ?? throw new ArgumentNullException(nameof(trackModifier));
        TrackId = args.TrackId;
        ParentMixerId = args.MixerId;
        _trackIndex = args.TrackIndex;
        _trackName = args.TrackName;
        _height = args.TrackHeight;
        _isHidden = args.IsHidden;
        _isLocked = args.IsLocked;
        _matteMode = args.MatteMode;
        _isMagnetic = args.IsMagnetic;
        _isSolo = args.IsSolo;
    }

    public event EventHandler HeightChanged;

    public ITrackProvider TrackProvider { get; }
    public ObjectId TrackId { get; }
    public ObjectId ParentMixerId { get; }
    public ObservableCollection<IMediaViewModel> MediaList { get; } = new();
    public long MediaCount => MediaList.Count;

    public int TrackIndex
    {
        get => _trackIndex;
        private set => SetProperty(ref _trackIndex, value);
    }

    /// <summary>
    /// Unlike the other settable properties, Height is stored locally, and HeightChanged fires only
    /// when the value actually differs. To ask the engine for a new height, use RequestChangeHeight
    /// instead.
    /// </summary>
    public double Height
    {
        get => _height;
        set
        {
            if (SetProperty(ref _height, value))
                RaiseHeightChanged();
        }
    }

    /// <summary>
    /// The name shown does not change here. It changes when the engine answers through
    /// OnTrackChanged, so a rejected request leaves the old name in place.
    /// </summary>
    public string TrackName
    {
        get => _trackName;
        set
        {
            if (value != _trackName)
                _trackModifier.RequestChangeText(TrackId, value);
        }
    }

    public bool IsHidden
    {
        get => _isHidden;
        set
        {
            if (value != _isHidden)
                _trackModifier.RequestChangeIsHidden(TrackId, value);
        }
    }

    public bool IsLocked
    {
        get => _isLocked;
        set
        {
            if (value != _isLocked)
                _trackModifier.RequestChangeIsLocked(TrackId, value);
        }
    }

    public bool IsMagnetic
    {
        get => _isMagnetic;
        set
        {
            if (value != _isMagnetic)
                _trackModifier.RequestChangeIsMagnetic(TrackId, value);
        }
    }

    /// <summary>
    /// The modifier takes a set of track ids, so this single track is wrapped in a one-element
    /// array.
    /// </summary>
    public bool IsSolo
    {
        get => _isSolo;
        set
        {
            if (value != _isSolo)
                _trackModifier.RequestChangeIsSolo(new[] { TrackId }, value);
        }
    }

    public MatteModes MatteMode
    {
        get => _matteMode;
        set
        {
            if (value != _matteMode)
                _trackModifier.RequestChangeMatteMode(TrackId, value);
        }
    }

    /// <summary>
    /// Locked tracks take no edits.
    /// </summary>
    public bool IsNotEditable => IsLocked;

    /// <summary>
    /// A track counts as invisible if it is hidden itself or hidden because another track is
    /// soloed; both sources raise IsInvisible when they change.
    /// </summary>
    public bool IsInvisible => IsHidden || IsInvisibleFromSolo;

    /// <summary>
    /// Both None and NoMatte mean the track is not a matte; every other mode makes IsMatte true.
    /// </summary>
    public bool IsMatte => MatteMode != MatteModes.None && MatteMode != MatteModes.NoMatte;

    /// <summary>
    /// Set from outside rather than by the engine's per-track events, and it also re-raises
    /// IsInvisible so bindings to the combined value refresh.
    /// </summary>
    public bool IsInvisibleFromSolo
    {
        get => _isInvisibleFromSolo;
        set
        {
            if (SetProperty(ref _isInvisibleFromSolo, value))
                OnPropertyChanged(nameof(IsInvisible));
        }
    }

    public bool DoesMixerHaveSoloTracks
    {
        get => _doesMixerHaveSoloTracks;
        set => SetProperty(ref _doesMixerHaveSoloTracks, value);
    }

    public TrackMatteAffiliations TrackMatteAffiliation
    {
        get => _trackMatteAffiliation;
        set => SetProperty(ref _trackMatteAffiliation, value);
    }

    /// <summary>
    /// Both commands are created on first use and then reused. They toggle through the request
    /// setters, so the shown state flips only after the engine reports back.
    /// </summary>
    public ICommand ToggleHideCommand => _toggleHideCommand ??= new RelayCommand(() => IsHidden = !IsHidden);
    public ICommand ToggleIsSoloCommand => _toggleIsSoloCommand ??= new RelayCommand(() => IsSolo = !IsSolo);

    /// <summary>
    /// Only asks the engine for the height; Height and HeightChanged follow once the change is
    /// reported back.
    /// </summary>
    public void RequestChangeHeight(double newHeight) => _trackModifier.RequestChangeHeight(TrackId, newHeight);

    public void RaiseHeightChanged() => HeightChanged?.Invoke(this, EventArgs.Empty);

    public void AddTransitionToSelectedMedia(string transitionName, TransitionPosition pos) =>
        _trackModifier.RequestAddTransitionToSelectedMedia(transitionName, pos);

    public void AddTransitionToMedia(ObjectId mediaId, string transitionName, TransitionPosition pos) =>
        _trackModifier.RequestAddTransitionToMedia(mediaId, transitionName, pos);

    public bool ContainsMediaWithId(ObjectId id) => MediaWithId(id) != null;

    public IMediaViewModel MediaWithId(ObjectId id) => MediaList.FirstOrDefault(m => m.MediaId == id);

    /// <summary>
    /// Empties the media list and drops every HeightChanged subscriber, so listeners are not held
    /// by a disposed track.
    /// </summary>
    public void Dispose()
    {
        MediaList.Clear();
        HeightChanged = null;
    }

    // The engine's reports of a change to this track.

    public void OnTrackChanged(TrackChangedEventArgs args)
    {
        // The name is written through SetProperty on the field, not the TrackName setter, which
        // would send the same value back to the engine as a new request. Height goes through its
        // setter so HeightChanged still fires.
        TrackIndex = args.TrackIndex;
        SetProperty(ref _trackName, args.TrackName, nameof(TrackName));
        Height = args.TrackHeight;
    }

    /// <summary>
    /// Raises IsInvisible only when the hidden flag really changed, so repeated reports of the same
    /// value cause no refresh.
    /// </summary>
    public void OnHiddenChanged(bool isHidden)
    {
        if (SetProperty(ref _isHidden, isHidden, nameof(IsHidden)))
            OnPropertyChanged(nameof(IsInvisible));
    }

    public void OnLockedChanged(bool isLocked)
    {
        if (SetProperty(ref _isLocked, isLocked, nameof(IsLocked)))
            OnPropertyChanged(nameof(IsNotEditable));
    }

    public void OnMatteModeChanged(MatteModes matteMode)
    {
        if (SetProperty(ref _matteMode, matteMode, nameof(MatteMode)))
            OnPropertyChanged(nameof(IsMatte));
    }

    public void OnIsMagneticChanged(bool isMagnetic) => SetProperty(ref _isMagnetic, isMagnetic, nameof(IsMagnetic));

    public void OnIsSoloChanged(bool isSolo) => SetProperty(ref _isSolo, isSolo, nameof(IsSolo));
}
