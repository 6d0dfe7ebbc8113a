/*
 * Keeps a clip's playback speed and its resulting on-screen duration in step. Speed edits go to
 * IPropertiesPanel.ChangeClipSpeedValue and recompute the duration as the original frame count
 * divided by the speed. Edits to the minutes, seconds or frames part of the duration are turned
 * back into a speed and routed through the same speed setter. The duration parts are split and
 * rebuilt by TimeHelper using the project edit rate from IProjectEditRateViewModel.
 * ClipSpeedOriginalDurationFrames must be set before a speed change for the duration to follow it;
 * while it is 0 the computed duration is 0, which the duration setter ignores.
 */
namespace WPFPropertiesPanel.ViewModel
{
    using NeverTranslateNS;
    using System;
    using System.Windows.Input;
    using WPFCommonViewModel.ViewModel;
    using WPFCommonViewModel.Command;
    using WPFCommonFiles.DataTypes;
    using WPFCommonFiles.Helpers;
    using WPFCommonFiles.Interfaces;
    using WPFCommonFiles.ProjectEditRate;
    using WPFPropertiesPanel.Interfaces;
    using EffectType = InteropDependencies.Effects.EffectType;

    public class PropertiesPanelClipSpeedViewModel : ViewModelBase, IPropertiesPanelClipSpeedViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IProjectEditRateViewModel _projectEditRateViewModel;
        private bool _shouldChangeClipSpeed;
        private double _clipSpeedValueDefault = 1.0;
        private double _clipSpeedValue;
        private long _mediaDurationFrames;
        private int _mediaDurationMinutesPart;
        private int _mediaDurationSecondsPart;
        private int _mediaDurationFramesPart;
        private long _clipSpeedOriginalDurationFrames;

        /// <summary>
        /// Unlike the other dependencies this has a public setter, so it can be replaced after
        /// construction; ShowClipSpeedProperties reads whichever provider is current.
        /// </summary>
        public IEffectsInfoProvider EffectsInfoProvider { get; set; }

        public PropertiesPanelClipSpeedViewModel(IEffectsInfoProvider effectsInfoProvider, IPropertiesPanel propertiesPanel,
            IProjectEditRateViewModel projectEditRateViewModel)
        {
            if (effectsInfoProvider == null || propertiesPanel == null || projectEditRateViewModel == null)
            {
                throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("Constructor parameters should not be null."));
            }

            EffectsInfoProvider = effectsInfoProvider;
            _propertiesPanel = propertiesPanel;
            _projectEditRateViewModel = projectEditRateViewModel;
        }

        public bool ShowClipSpeedProperties
        {
            // Computed from EffectsInfoProvider on each read; UpdateClipSpeedState must be called
            // to make the view re-read it.
            get { return _clipSpeedSelected || (EffectsInfoProvider.ShowAllEffectsOnMedia && _clipSpeedOnSelectedMedia); }
        }

        public void UpdateClipSpeedState()
        {
            OnPropertyChanged("ShowClipSpeedProperties");
            OnPropertyChanged("AnyVisualPropertiesShowing");
        }

        private bool _clipSpeedSelected
        {
            get
            {
                return EffectsInfoProvider.EffectsSelected.ContainsKey(EffectType.CLIPSPEED);
            }
        }
        private bool _clipSpeedOnSelectedMedia
        {
            get
            {
                return EffectsInfoProvider.EffectsOnSelectedMedia.ContainsKey(EffectType.CLIPSPEED);
            }
        }

        public double ClipSpeedValue
        {
            get
            {
                return _clipSpeedValue;
            }
            set
            {
                // Zero is refused because the duration is computed by dividing by the speed; an
                // unchanged value is refused so no redundant panel call is made.
                if (_clipSpeedValue == value || value == 0)
                {
                    return;
                }
                // The flag is raised here and lowered at the end of the block below, so the
                // duration update runs on each accepted speed.
                if (_shouldChangeClipSpeed == false)
                {
                    _shouldChangeClipSpeed = true;
                }
                _clipSpeedValue = value;
                // The panel gets the new speed before the duration is recomputed.
                _propertiesPanel.ChangeClipSpeedValue(_clipSpeedValue);
                if (_shouldChangeClipSpeed)
                {
                    OnPropertyChanged("ClipSpeedValue");
                    // Example: 300 original frames at speed 1.5 gives 200 frames, and at speed 0.7
                    // gives 428.57, rounded to 429. Going through the MediaDurationFrames setter
                    // also refreshes the minute, second and frame parts.
                    MediaDurationFrames = (long)Math.Round(ClipSpeedOriginalDurationFrames / value);
                    _shouldChangeClipSpeed = false;
                }
                OnPropertyChanged("ShowClipSpeedRevertButton");
            }
        }

        public bool ShowClipSpeedRevertButton
        {
            get
            {
                // Exact comparison with 1.0, so a speed such as 1.0000001 produced by a duration
                // edit still shows the button.
                return !(ClipSpeedValue == _clipSpeedValueDefault);
            }
        }

        public long MediaDurationFrames
        {
            get
            {
                return _mediaDurationFrames;
            }
            set
            {
                // A frame count of 0 or an unchanged count is dropped, so the parts keep their
                // last values.
                if (_mediaDurationFrames == value || value == 0)
                {
                    return;
                }
                _mediaDurationFrames = value;
                // All three parts are recomputed from the same total so they stay consistent with
                // each other; the part setters later rebuild a total from these stored values.
                _mediaDurationMinutesPart = TimeHelper.GetMinutesOnly(_projectEditRateViewModel.EditRate, MediaDurationFrames);
                _mediaDurationSecondsPart = TimeHelper.GetSecondsOnly(_projectEditRateViewModel.EditRate, MediaDurationFrames);
                _mediaDurationFramesPart = TimeHelper.GetFramesOnly(_projectEditRateViewModel.EditRate, MediaDurationFrames);
                OnPropertyChanged("MediaDurationFrames");
                OnPropertyChanged("MediaDurationSeconds");
                OnPropertyChanged("MediaDurationMinutesPart");
                OnPropertyChanged("MediaDurationSecondsPart");
                OnPropertyChanged("MediaDurationFramesPart");
                // These notifications cover every property derived from the frame count, including
                // the read-only MediaDurationSeconds and ClipSpeedDurationEditable.
                OnPropertyChanged("ClipSpeedDurationEditable");
            }
        }
        public bool ClipSpeedDurationEditable
        {
            get
            {
                // Stays false until a positive duration has been set; the three part getters use
                // the same test and return null until then.
                return _mediaDurationFrames > 0;
            }
        }
        public double MediaDurationSeconds
        {
            get
            {
                return MediaDurationFrames / _projectEditRateViewModel.EditRate;
            }
        }

        private double CalculateClipSpeedFromFrames(long frameCount)
        {
            // Inverse of the duration calculation; 300 original frames shown as 200 give speed
            // 1.5. A frame count of 0 gives speed 0, which the speed setter ignores, and the
            // view is told to show the current parts again.
            if (frameCount == 0)
            {
                OnPropertyChanged("MediaDurationMinutesPart");
                OnPropertyChanged("MediaDurationSecondsPart");
                OnPropertyChanged("MediaDurationFramesPart");
                return 0;
            }
            // Both operands are cast to double so that, e.g., 300/200 gives 1.5 rather than the
            // integer 1.
            return ((double)ClipSpeedOriginalDurationFrames / (double)frameCount);
        }

        public int? MediaDurationMinutesPart
        {
            get
            {
                // Null while there is no positive duration, so the view can show the field empty.
                return (_mediaDurationFrames > 0) ? (int?)_mediaDurationMinutesPart : null;
            }
            set
            {
                // A null or unchanged entry is ignored; otherwise the new minutes are combined
                // with the stored seconds and frames parts.
                if (value == null || (_mediaDurationMinutesPart == (int)value))
                {
                    return;
                }
                long frameCount = TimeHelper.CalculateMediaDurationFramesFromParts(_projectEditRateViewModel.EditRate, (int)value, _mediaDurationSecondsPart, _mediaDurationFramesPart);
                // The result goes through ClipSpeedValue, which sends the speed to the panel and
                // recomputes MediaDurationFrames and the parts from it, so the shown duration is
                // rebuilt from the speed rather than taken directly from the edit.
                ClipSpeedValue = CalculateClipSpeedFromFrames(frameCount);
            }
        }

        public int? MediaDurationSecondsPart
        {
            get
            {
                return (_mediaDurationFrames > 0) ? (int?)_mediaDurationSecondsPart : null;
            }
            set
            {
                if (value == null || (_mediaDurationSecondsPart == (int)value))
                {
                    return;
                }
                // Same path as the minutes setter, replacing only the seconds part.
                long frameCount = TimeHelper.CalculateMediaDurationFramesFromParts(_projectEditRateViewModel.EditRate, _mediaDurationMinutesPart, (int)value, _mediaDurationFramesPart);
                ClipSpeedValue = CalculateClipSpeedFromFrames(frameCount);
            }
        }

        public int? MediaDurationFramesPart
        {
            get
            {
                return (_mediaDurationFrames > 0) ? (int?)_mediaDurationFramesPart : null;
            }
            set
            {
                if (value == null || (_mediaDurationFramesPart == (int)value))
                {
                    return;
                }
                // Same path again, replacing only the frames part before the combined count is
                // turned into a speed.
                long frameCount = TimeHelper.CalculateMediaDurationFramesFromParts(_projectEditRateViewModel.EditRate, _mediaDurationMinutesPart, _mediaDurationSecondsPart, (int)value);
                ClipSpeedValue = CalculateClipSpeedFromFrames(frameCount);
            }
        }

        public long ClipSpeedOriginalDurationFrames
        {
            get { return _clipSpeedOriginalDurationFrames; }
            // Changing it does not recompute MediaDurationFrames; only the next speed change uses
            // the new value.
            set { SetProperty(ref _clipSpeedOriginalDurationFrames, value, "ClipSpeedOriginalDurationFrames"); }
        }

        private void RevertClipSpeed()
        {
            // Goes through the speed setter, so it does nothing when the speed is already 1.0 and
            // otherwise also updates the duration.
            ClipSpeedValue = _clipSpeedValueDefault;
        }

        private ICommand _revertClipSpeedCommand;
        public ICommand RevertClipSpeedCommand
        {
            get
            {
                // Created once on first read; its can-execute always returns true.
                return _revertClipSpeedCommand ?? (_revertClipSpeedCommand = new RelayCommand(RevertClipSpeed, () => true));
            }
        }
    }
}
