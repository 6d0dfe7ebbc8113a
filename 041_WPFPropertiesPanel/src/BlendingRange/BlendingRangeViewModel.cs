/*
 * Binds an effect's blending range (a preset, a colour channel and four range pointers) to effect
 * properties held by the properties panel. Property types come from the effect model name in
 * SetupParameters, and the constructor needs them before the pointers are built. Setting Preset or
 * BlendingRangeChannel writes values into the panel through a setter from the setter provider.
 * Values coming back from the panel arrive through the Update… methods, which refresh the local
 * fields, the pointer brightness and the matching preset. While IsLivePreviewActive is true, most
 * change notifications are held back so that preview items can be applied, and SyncLiveProperties
 * then forces the panel to refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Prism.Commands;
using Prism.Mvvm;
using WPFCommonFiles.AttachedBehaviors;
using WPFCommonFiles.BlendingRange;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using Range = WPFCommonFiles.BlendingRange.Range;
using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.BlendingRange;

/// <summary>
/// The setter provider supplies a fresh property setter for each write and a revert setter for each
/// revert, so no setter object is cached here.
/// </summary>
public class BlendingRangeViewModel : BindableBase, IBlendingRangeViewModel, IControlCommandCombinerProvider,ILivePreviewable
{
    private readonly IPropertiesPanel _propertiesPanel;
    private readonly IGetPropertySetterProvider _propertySetterProvider;
    private readonly string _effectModelName;
    /// <summary>
    /// Passed unchanged to all four pointers, which receive it together with the intensity property
    /// type.
    /// </summary>
    private readonly bool _hasIntensity;

    /// <summary>
    /// Set to SingleFrame in SetupParameters and used for every setter request, so all writes from
    /// this class share one category.
    /// </summary>
    private PropertyCategory _propertyCategory;

    private PropertyType _channelPropertyType;
    private PropertyType _shadowStartPropertyType;
    private PropertyType _shadowEndPropertyType;
    private PropertyType _highlightStartPropertyType;
    private PropertyType _highlightEndPropertyType;
    private PropertyType _intensityPropertyType;
    private double _shadowStart;
    private bool _isShadowStartRevertable;
    private double _shadowEnd;
    private bool _isShadowEndRevertable;
    private double _highlightStart;
    private bool _isHighlightStartRevertable;
    private double _highlightEnd;
    private bool _isHighlightEndRevertable;
    private Channel _channel;
    /// <summary>
    /// Null while the panel reports the channel as indeterminate; cleared through
    /// SetBlendingRangeChannelNull, never through the property setter.
    /// </summary>
    private BlendingRangeChannel? _blendingRangeChannel;
    private bool _isBlendingRangeChannelRevertable;
    /// <summary>
    /// Null when no preset matches the current values or when any blending range parameter is
    /// indeterminate.
    /// </summary>
    private IBlendingRangePreset? _preset;
    private bool _isPresetRevertable;
    private bool _isAdvanceControlOpen;

    private ICommand? _revertPresetCommand;
    private ICommand? _revertBlendingRangeChannelCommand;
    private ICommand? _revertShadowStartCommand;
    private ICommand? _revertShadowEndCommand;
    private ICommand? _revertHighlightStartCommand;
    private ICommand? _revertHighlightEndCommand;

    /// <summary>
    /// Raised only outside live preview, right after IsPresetRevertable changes.
    /// </summary>
    public event EventHandler? IsPresetRevertibleChanged;

    public IEnumerable<IBlendingRangePreset> Presets { get; }

    public IEnumerable<BlendingRangeChannel> Channels { get; }

    /// <summary>
    /// Starts as an empty list so readers never see null; InitializePointers replaces it during
    /// construction.
    /// </summary>
    public IEnumerable<IBlendingRangePointer> Pointers { get; private set; } = new List<IBlendingRangePointer>();

    /// <summary>
    /// SetupParameters must run before InitializePointers, because the pointers capture the
    /// property types; built earlier, they would receive default PropertyType values.
    /// </summary>
    public BlendingRangeViewModel(
        string effectModelName,
        IPropertiesPanel propertiesPanel,
        IGetPropertySetterProvider propertySetterProvider,
        IProgramInfoGate programInfoGate,
        IControlCommandCombiner controlCommandCombiner,
        bool hasIntensity)
    {
        _effectModelName = effectModelName ?? throw new ArgumentNullException(nameof(effectModelName));
        _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
        _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));
        ProgramInfoGate = programInfoGate??throw new ArgumentNullException(nameof(programInfoGate));
        ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
        _hasIntensity = hasIntensity;

        SetupParameters();
        Presets = PopulatePresets();
        Channels = PopulateChannels();
        InitializePointers();
    }

    private void SetupParameters()
    {
        _propertyCategory = PropertyCategory.SingleFrame;

        // The order is taken as channel, shadow start, shadow end, highlight start, highlight end;
        // a sequence with fewer than five entries throws IndexOutOfRangeException here.
        var parameters = EffectHelper.GetBlendingRangeParameters(_effectModelName).ToArray();
        _channelPropertyType = parameters[0];
        _shadowStartPropertyType = parameters[1];
        _shadowEndPropertyType = parameters[2];
        _highlightStartPropertyType = parameters[3];
        _highlightEndPropertyType = parameters[4];

        _intensityPropertyType = EffectHelper.GetBlendingRangeIntensityPropertyType(_effectModelName);
    }

    /// <summary>
    /// Separator entries group the list by range size. Readers filter with
    /// OfType&lt;BlendingRangePreset&gt;, and the Preset setter ignores non-preset values, so a
    /// separator can never become the selected preset.
    /// </summary>
    private List<IBlendingRangePreset> PopulatePresets()
    {
        return
        [
            new BlendingRangePreset(Channel.Brightness, Range.Low),
            new Separator(),
            new BlendingRangePreset(Channel.Brightness, Range.Medium),
            new BlendingRangePreset(Channel.Red, Range.Medium),
            new BlendingRangePreset(Channel.Green, Range.Medium),
            new BlendingRangePreset(Channel.Blue, Range.Medium),
            new Separator(),
            new BlendingRangePreset(Channel.Brightness, Range.Large),
            new BlendingRangePreset(Channel.Red, Range.Large),
            new BlendingRangePreset(Channel.Green, Range.Large),
            new BlendingRangePreset(Channel.Blue, Range.Large),
            new Separator(),
            new BlendingRangePreset(Channel.Brightness, Range.XLarge),
            new BlendingRangePreset(Channel.Red, Range.XLarge),
            new BlendingRangePreset(Channel.Green, Range.XLarge),
            new BlendingRangePreset(Channel.Blue, Range.XLarge)
        ];
    }

    private List<BlendingRangeChannel> PopulateChannels()
    {
        return
        [
            new BlendingRangeChannel(Channel.Brightness),
            new BlendingRangeChannel(Channel.Red),
            new BlendingRangeChannel(Channel.Green),
            new BlendingRangeChannel(Channel.Blue)
        ];
    }

    /// <summary>
    /// Each pointer gets its own brightness property type plus the shared intensity type, category,
    /// panel and setter provider.
    /// </summary>
    private void InitializePointers()
    {
        var shadowStartPointer = new BlendingRangePointer(
            false,
            _hasIntensity,
            true,true,
            _shadowStartPropertyType,
            _intensityPropertyType,
            _propertyCategory,
            _propertiesPanel,
            _propertySetterProvider);

        var shadowEndPointer = new BlendingRangePointer(
            true,
            _hasIntensity,
            false,true,
            _shadowEndPropertyType,
            _intensityPropertyType,
            _propertyCategory,
            _propertiesPanel,
            _propertySetterProvider);

        var highlightStartPointer = new BlendingRangePointer(
            true,
            _hasIntensity,true,false,
            _highlightStartPropertyType,
            _intensityPropertyType,
            _propertyCategory,
            _propertiesPanel,
            _propertySetterProvider);

        var highlightEndPointer = new BlendingRangePointer(
            false,
            _hasIntensity,false,false,
            _highlightEndPropertyType,
            _intensityPropertyType,
            _propertyCategory,
            _propertiesPanel,
            _propertySetterProvider);

        Pointers = new List<IBlendingRangePointer>
        {
            shadowStartPointer,
            shadowEndPointer,
            highlightStartPointer,
            highlightEndPointer
        };

        // NextPointer links the pointers into a ring in list order, with the highlight end
        // wrapping back to the shadow start.
        shadowStartPointer.NextPointer = shadowEndPointer;
        shadowEndPointer.NextPointer = highlightStartPointer;
        highlightStartPointer.NextPointer = highlightEndPointer;
        highlightEndPointer.NextPointer = shadowStartPointer;

        // BuddyPointer pairs each start pointer with its end pointer, one pair for shadows and one
        // for highlights, in both directions.
        shadowStartPointer.BuddyPointer = shadowEndPointer;
        shadowEndPointer.BuddyPointer = shadowStartPointer;
        highlightStartPointer.BuddyPointer = highlightEndPointer;
        highlightEndPointer.BuddyPointer = highlightStartPointer;
    }

    /// <summary>
    /// Writes all five parameters one after another, each with its own setter. The channel goes out
    /// as its integer enum value, and the four range bounds are copied from the preset.
    /// </summary>
    private void ChangeParameters(BlendingRangePreset blendingRangePreset)
    {
        _propertiesPanel.ChangeEffectIntPropertyValue(_channelPropertyType, (int)blendingRangePreset.Channel, _propertySetterProvider.GetPropertySetter(_propertyCategory));
        _propertiesPanel.ChangeEffectDoublePropertyValue(_shadowStartPropertyType, blendingRangePreset.ShadowStart, _propertySetterProvider.GetPropertySetter(_propertyCategory));
        _propertiesPanel.ChangeEffectDoublePropertyValue(_shadowEndPropertyType, blendingRangePreset.ShadowEnd, _propertySetterProvider.GetPropertySetter(_propertyCategory));
        _propertiesPanel.ChangeEffectDoublePropertyValue(_highlightStartPropertyType, blendingRangePreset.HighlightStart, _propertySetterProvider.GetPropertySetter(_propertyCategory));
        _propertiesPanel.ChangeEffectDoublePropertyValue(_highlightEndPropertyType, blendingRangePreset.HighlightEnd, _propertySetterProvider.GetPropertySetter(_propertyCategory));
    }

    public double ShadowStart
    {
        get => _shadowStart;
        set => SetProperty(ref _shadowStart, value);
    }

    public bool IsShadowStartRevertable
    {
        get => _isShadowStartRevertable;
        set => SetProperty(ref _isShadowStartRevertable, value);
    }

    public double ShadowEnd
    {
        get => _shadowEnd;
        set => SetProperty(ref _shadowEnd, value);
    }

    public bool IsShadowEndRevertable
    {
        get => _isShadowEndRevertable;
        set => SetProperty(ref _isShadowEndRevertable, value);
    }

    public double HighlightStart
    {
        get => _highlightStart;
        set => SetProperty(ref _highlightStart, value);
    }

    public bool IsHighlightStartRevertable
    {
        get => _isHighlightStartRevertable;
        set => SetProperty(ref _isHighlightStartRevertable, value);
    }

    public double HighlightEnd
    {
        get => _highlightEnd;
        set => SetProperty(ref _highlightEnd, value);
    }

    public bool IsHighlightEndRevertable
    {
        get => _isHighlightEndRevertable;
        set => SetProperty(ref _isHighlightEndRevertable, value);
    }

    public Channel Channel
    {
        get => _channel;
        set => SetProperty(ref _channel, value);
    }

    /// <summary>
    /// The panel write happens only when the selection changes, but the notification is raised on
    /// every assignment unless live preview is active. Assigning null while a channel is selected
    /// dereferences null and throws, so SetBlendingRangeChannelNull is the way to clear it.
    /// </summary>
    public BlendingRangeChannel? BlendingRangeChannel
    {
        get => _blendingRangeChannel;
        set
        {
            if (_blendingRangeChannel != value)
            {
                _blendingRangeChannel = value;
                _propertiesPanel.ChangeEffectIntPropertyValue(_channelPropertyType, (int)value!.Channel, _propertySetterProvider.GetPropertySetter(_propertyCategory));
            }

            if (!IsLivePreviewActive)
                RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Clears the selection locally without writing anything to the panel, so the stored channel
    /// property keeps its value.
    /// </summary>
    public void SetBlendingRangeChannelNull()
    {
        _blendingRangeChannel = null;

        if (!IsLivePreviewActive)
            RaisePropertyChanged(nameof(BlendingRangeChannel));
    }

    /// <summary>
    /// Casts the incoming integer to Channel even when it matches none of the four entries. In that
    /// case the selected BlendingRangeChannel is left as it was, while Channel still takes the new
    /// value.
    /// </summary>
    public void UpdateChannelParameter(int value)
    {
        Channel = (Channel)value;

        // Channels holds fixed instances, so reselecting the entry for an unchanged channel does
        // not write back to the panel.
        if (Channels.Any(c => c.Channel == Channel))
            BlendingRangeChannel = Channels.First(c => c.Channel == Channel);
    }

    public bool IsBlendingRangeChannelRevertable
    {
        get => _isBlendingRangeChannelRevertable;
        set
        {
            _isBlendingRangeChannelRevertable = value;

            if (!IsLivePreviewActive)
                RaisePropertyChanged();
        }
    }

    /// <summary>
    /// A single call can update more than one field if several parameters share a property type.
    /// Example: 0.25 sets ShadowStart to 0.25 and the matching pointer's Brightness to 25. Pointers
    /// is reported as changed even when no pointer matched.
    /// </summary>
    public void UpdateBrightnessParameter(PropertyType propertyType, double value)
    {
        if (propertyType == _shadowStartPropertyType)
            ShadowStart = value;

        if (propertyType == _shadowEndPropertyType)
            ShadowEnd = value;

        if (propertyType == _highlightStartPropertyType)
            HighlightStart = value;

        if (propertyType == _highlightEndPropertyType)
            HighlightEnd = value;

        var pointer = Pointers.FirstOrDefault(p => p.BrightnessPropertyType == propertyType);
        if (pointer != null)
            pointer.Brightness = value * 100;

        RaisePropertyChanged(nameof(Pointers));
    }

    /// <summary>
    /// Only pointers whose CanChangeIntensity is true take the new value, and the filtered list is
    /// copied before the loop starts.
    /// </summary>
    public void UpdateIntensityParameter(double value)
    {
        foreach (var pointerClone in Pointers.Where(p => p.CanChangeIntensity).ToList())
            pointerClone.Intensity = value;
    }

    /// <summary>
    /// A preset is chosen only if channel and all four bounds equal it exactly, compared with
    /// double Equals, so a slightly different value clears the preset. Selecting a preset other
    /// than the current one goes through the setter, which writes the same five values back to the
    /// panel.
    /// </summary>
    public void UpdatePreset()
    {
        if(Presets.OfType<BlendingRangePreset>().Any(brp =>
               brp.Channel.Equals(_channel)
               && brp.ShadowStart.Equals(_shadowStart)
               && brp.ShadowEnd.Equals(_shadowEnd)
               && brp.HighlightStart.Equals(_highlightStart)
               && brp.HighlightEnd.Equals(_highlightEnd)))
            Preset = Presets.OfType<BlendingRangePreset>().First(brp =>
                brp.Channel.Equals(_channel)
                && brp.ShadowStart.Equals(_shadowStart)
                && brp.ShadowEnd.Equals(_shadowEnd)
                && brp.HighlightStart.Equals(_highlightStart)
                && brp.HighlightEnd.Equals(_highlightEnd));
        else
            SetPresetNull();
    }
    
    /// <summary>
    /// Only BlendingRangePreset values are taken; null, separators and other types are ignored
    /// without notification, so SetPresetNull is needed to clear the preset.
    /// </summary>
    public IBlendingRangePreset? Preset
    {
        get => _preset;
        set
        {
            if (value is BlendingRangePreset blendingRangePreset)
            {
                if (_preset != value)
                {
                    _preset = value;

                    ChangeParameters(blendingRangePreset);
                }

                if(!IsLivePreviewActive)
                    RaisePropertyChanged();
            }
        }
    }

    /// <summary>
    /// The backing field is updated even during live preview; only the notification and the event
    /// are deferred.
    /// </summary>
    public bool IsPresetRevertable
    {
        get => _isPresetRevertable;
        set
        {
            _isPresetRevertable = value;

            if(!IsLivePreviewActive)
            {
                RaisePropertyChanged();
                IsPresetRevertibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Like SetBlendingRangeChannelNull, this clears the preset locally and leaves the panel
    /// unchanged.
    /// </summary>
    public void SetPresetNull()
    {
        _preset = null;

        if (!IsLivePreviewActive)
            RaisePropertyChanged(nameof(Preset));
    }

    /// <summary>
    /// The preset counts as revertable if any one of the blending range parameters is, the channel
    /// included.
    /// </summary>
    public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
    {
        IsPresetRevertable = revertableProperties.Intersect(EffectHelper.GetBlendingRangeParameters(_effectModelName)).Any();
        IsBlendingRangeChannelRevertable = revertableProperties.Contains(_channelPropertyType);
        IsShadowStartRevertable = revertableProperties.Contains(_shadowStartPropertyType);
        IsShadowEndRevertable = revertableProperties.Contains(_shadowEndPropertyType);
        IsHighlightStartRevertable = revertableProperties.Contains(_highlightStartPropertyType);
        IsHighlightEndRevertable = revertableProperties.Contains(_highlightEndPropertyType);
    }

    /// <summary>
    /// Indeterminate values clear only the preset and channel selections; the numeric fields and
    /// pointers keep their last values.
    /// </summary>
    public void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties)
    {
        if (indeterminateProperties.Intersect(EffectHelper.GetBlendingRangeParameters(_effectModelName)).Any())
            SetPresetNull();

        if (indeterminateProperties.Contains(_channelPropertyType))
            SetBlendingRangeChannelNull();
    }
    
    public bool IsAdvanceControlOpen
    {
        get => _isAdvanceControlOpen;
        set => SetProperty(ref _isAdvanceControlOpen, value);
    }

    /// <summary>
    /// Reverts every blending range parameter in one call with a single revert setter.
    /// </summary>
    private void RevertParameters()
    {
        _propertiesPanel.RevertPropertyValues(EffectHelper.GetBlendingRangeParameters(_effectModelName),_propertySetterProvider.GetRevertPropertySetter());
    }

    private void RevertProperty(PropertyType propertyType)
    {
        _propertiesPanel.RevertPropertyValue(propertyType, _propertySetterProvider.GetRevertPropertySetter());
    }

    private void RevertPropertyPair(PropertyType propertyType1, PropertyType propertyType2)
    {
        _propertiesPanel.RevertPropertyValues([propertyType1, propertyType2], _propertySetterProvider.GetRevertPropertySetter());
    }

    public ICommand RevertPresetCommand => _revertPresetCommand ??= new DelegateCommand(RevertParameters);

    public ICommand RevertBlendingRangeChannelCommand => _revertBlendingRangeChannelCommand ??= new DelegateCommand(() => { RevertProperty(_channelPropertyType); });

    public ICommand RevertShadowStartCommand => _revertShadowStartCommand ??= new DelegateCommand(() => { RevertProperty(_shadowStartPropertyType); });

    /// <summary>
    /// Reverting the shadow end also reverts the shadow start.
    /// </summary>
    public ICommand RevertShadowEndCommand => _revertShadowEndCommand ??= new DelegateCommand(() => { RevertPropertyPair(_shadowStartPropertyType,_shadowEndPropertyType); });

    /// <summary>
    /// Reverting the highlight start also reverts the highlight end.
    /// </summary>
    public ICommand RevertHighlightStartCommand => _revertHighlightStartCommand ??= new DelegateCommand(() => { RevertPropertyPair(_highlightStartPropertyType, _highlightEndPropertyType); });

    public ICommand RevertHighlightEndCommand => _revertHighlightEndCommand ??= new DelegateCommand(() => { RevertProperty(_highlightEndPropertyType); });

    public IControlCommandCombiner ControlCommandCombiner { get; }

    public IProgramInfoGate ProgramInfoGate { get; }

    /// <summary>
    /// Set from outside this class; it does not stop panel writes, only the property-change
    /// notifications that check it.
    /// </summary>
    public bool IsLivePreviewActive { get; set; }

    /// <summary>
    /// Routes a preview item to the matching setter, which writes it into the panel; items of any
    /// other type are ignored.
    /// </summary>
    public void RunLivePreview(object livePreviewItem)
    {
        if (livePreviewItem is BlendingRangePreset blendingRangePreset)
            Preset = blendingRangePreset;
        if(livePreviewItem is BlendingRangeChannel blendingRangeChannel)
            BlendingRangeChannel = blendingRangeChannel;
    }

    /// <summary>
    /// Calls ForceUIUpdate on the panel; it re-reads nothing itself.
    /// </summary>
    public void SyncLiveProperties()
    {
        _propertiesPanel.ForceUIUpdate();
    }
}
