/*
 * A view model for a chroma-key effect panel that turns user edits into effect property writes and
 * reverts on a shared properties panel. Tolerance, softness, hue, defringe and invert push their
 * scaled value to the panel as soon as they change, while the color is held locally and written
 * only when CommitChromaKeyColorCommand runs. Edits go through the staged property setter and
 * reverts through the revert setter, both taken from the same provider on each call. The
 * per-property Revertable flags are set from outside through UpdateChromaKeyRevertableProperties
 * and drive the revert commands shown in the view.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.Utils;
using WPFPropertiesPanel.ViewModel;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.VisualEffects
{
    /// <summary>
    /// Besides its own chroma-key values, it exposes the shared collaborators it was built with, so
    /// a view bound to it can also reach bypass, preset, expander and theme behaviour.
    /// </summary>
    public class ChromaKeyViewModel
    : ViewModelBase
    , IChromaKeyViewModel
    , IControlCommandCombinerProvider
    {
        #region Private Members

        /// <summary>
        /// Receives every value write and every revert this view model issues.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the staged setter used for edits and the revert setter used for reverts,
        /// fetched again on each call rather than cached.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException before
        /// any later dependency is checked.
        /// </summary>
        public ChromaKeyViewModel(
                ITimelineSelectionState timelineSelectionState,
                IPropertiesPanel propertiesPanel,
                IGetPropertySetterProvider getPropertySetter,
                IControlCommandCombiner controlCommandCombiner,
                IEffectModifier effectModifier,
                IThemeColorPaletteFactory themeColorPaletteFactory,
                IPresetableEffectViewModel presetableEffectViewModel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // EffectDef is computed, not stored, so it already returns the chroma-key definition
            // here even though the constructor has not finished.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        #endregion Constructor

        #region Interface Members
        public IControlCommandCombiner ControlCommandCombiner { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }
        public IEffectModifier EffectModifier { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// Always resolves to the same static definition, whatever the current selection holds.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.ChromaKeyDef;

        #endregion Interface Members

        #region Chroma Key Color

        private Color _chromaKeyColor;
        /// <summary>
        /// Setting the color only stores it and raises change notification; nothing reaches the
        /// panel until CommitChromaKeyColor runs, so a picker can change it freely before
        /// committing.
        /// </summary>
        public Color ChromaKeyColor
        {
            get => _chromaKeyColor;
            set => SetProperty(ref _chromaKeyColor, value);
        }


        /// <summary>
        /// Starts true and is only stored and notified here.
        /// </summary>
        private bool _showChromaKeyColorSwatch = true;
        public bool ShowChromaKeyColorSwatch
        {
            get => _showChromaKeyColorSwatch;
            set => SetProperty(ref _showChromaKeyColorSwatch, value);
        }

        /// <summary>
        /// Each byte channel is divided by 255.0 to give a fraction in 0..1, so R=255 is sent as
        /// 1.0 and R=128 as about 0.502. All four channels go in one call, so the effect never sees
        /// a half-updated color.
        /// </summary>
        private void CommitChromaKeyColor()
        {
            var propertyValues = new Dictionary<PropertyType, double>
            {
                {PropertyType.ChromaKeyColorR, ChromaKeyColor.R/255.0},
                {PropertyType.ChromaKeyColorG, ChromaKeyColor.G/255.0},
                {PropertyType.ChromaKeyColorB, ChromaKeyColor.B/255.0},
                {PropertyType.ChromaKeyColorA, ChromaKeyColor.A/255.0},
            };

            _propertiesPanel.ChangeEffectDoublePropertyValues(
                propertyValues, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Staged));
        }

        /// <summary>
        /// Created on first access and reused afterwards, so bindings always see the same instance;
        /// it can always execute.
        /// </summary>
        public ICommand CommitChromaKeyColorCommand =>
        _commitChromaKeyColorCommand ??=
        new RelayCommand(
        CommitChromaKeyColor,
        () =>
        {
            return true;
        });
        private ICommand _commitChromaKeyColorCommand;

        /// <summary>
        /// Set by UpdateChromaKeyRevertableProperties and true when at least one of the four color
        /// channels is revertable.
        /// </summary>
        private bool _chromaKeyColorRevertable;
        public bool ChromaKeyColorRevertable
        {
            get => _chromaKeyColorRevertable;
            set => SetProperty(ref _chromaKeyColorRevertable, value);
        }

        #endregion Chroma Key Color

        #region Chroma Key Tolerance

        private double _chromaKeyTolerance;
        /// <summary>
        /// The view-side value is divided by 100 before it is staged, so 50 is written as 0.5.
        /// SetProperty returns false when the value is unchanged, so assigning the same number
        /// writes nothing, but any assignment that does change it is written back, including one
        /// made just to display a loaded value.
        /// </summary>
        public double ChromaKeyTolerance
        {
            get => _chromaKeyTolerance;
            set
            {
                if (SetProperty(ref _chromaKeyTolerance, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.ChromaKeyTolerance,
                        value / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Staged));
                }
            }
        }

        private bool _chromaKeyToleranceRevertable;
        public bool ChromaKeyToleranceRevertable
        {
            get => _chromaKeyToleranceRevertable;
            set => SetProperty(ref _chromaKeyToleranceRevertable, value);
        }

        #endregion Chroma Key Tolerance

        #region Chroma Key Softness

        private double _chromaKeySoftness;
        /// <summary>
        /// Same pattern as tolerance: a changed value of 25 is staged as 0.25, and an unchanged
        /// assignment writes nothing.
        /// </summary>
        public double ChromaKeySoftness
        {
            get => _chromaKeySoftness;
            set
            {
                if (SetProperty(ref _chromaKeySoftness, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.ChromaKeySoftness,
                        value / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Staged));
                }
            }
        }

        private bool _chromaKeySoftnessRevertable;
        public bool ChromaKeySoftnessRevertable
        {
            get => _chromaKeySoftnessRevertable;
            set => SetProperty(ref _chromaKeySoftnessRevertable, value);
        }

        #endregion Chroma Key Softness

        #region Chroma Key Hue

        private double _chromaKeyHue;
        /// <summary>
        /// Same pattern as tolerance: a changed value is staged divided by 100, so 100 becomes 1.0.
        /// </summary>
        public double ChromaKeyHue
        {
            get => _chromaKeyHue;
            set
            {
                if (SetProperty(ref _chromaKeyHue, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.ChromaKeyHue,
                        value / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Staged));
                }
            }
        }

        private bool _chromaKeyHueRevertable;
        public bool ChromaKeyHueRevertable
        {
            get => _chromaKeyHueRevertable;
            set => SetProperty(ref _chromaKeyHueRevertable, value);
        }

        #endregion Chroma Key Hue

        #region Chroma Key Defringe

        private double _chromaKeyDefringe;
        /// <summary>
        /// Same pattern as tolerance: a changed value is staged divided by 100, and an unchanged
        /// value is not written.
        /// </summary>
        public double ChromaKeyDefringe
        {
            get => _chromaKeyDefringe;
            set
            {
                if (SetProperty(ref _chromaKeyDefringe, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.ChromaKeyDefringe,
                        value / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Staged));
                }
            }
        }

        private bool _chromaKeyDefringeRevertable;
        public bool ChromaKeyDefringeRevertable
        {
            get => _chromaKeyDefringeRevertable;
            set => SetProperty(ref _chromaKeyDefringeRevertable, value);
        }

        #endregion Chroma Key Defringe

        #region Chroma Key Invert

        /// <summary>
        /// Null stands for a multi-selection whose clips disagree on this property.
        /// </summary>
        private bool? _chromaKeyInvert;
        /// <summary>
        /// bool? because we support multi-select and clips might have
        /// different values for this property. In this case, the ui
        /// will show an intermediate checkbox. Note: Note currently 
        /// supporting clicking on the intermediate checkbox, and since
        /// the ui automatically clears the intermediate state if you
        /// do (True->false->null), for now we just ignore changeInvert
        /// if Value is null.
        /// </summary>
        public bool? ChromaKeyInvert
        {
            get => _chromaKeyInvert;
            set
            {
                // HasValue is tested on the stored field after SetProperty, so value.Value is only
                // read when non-null. Null is still stored and notified but never written, and
                // true and false are staged as 1.0 and 0.0.
                if (SetProperty(ref _chromaKeyInvert, value) &&
                    _chromaKeyInvert.HasValue)
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.ChromaKeyInvert,
                        value.Value ? 1.0 : 0.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Staged));
                }
            }
        }

        private bool _chromaKeyInvertRevertable;
        public bool ChromaKeyInvertRevertable
        {
            get => _chromaKeyInvertRevertable;
            set => SetProperty(ref _chromaKeyInvertRevertable, value);
        }

        #endregion Chroma Key Invert

        #region Revertable 

        /// <summary>
        /// The color flag is true if any one of its four channels appears, while each other flag
        /// matches its single property type. For example, a list holding only ChromaKeyColorA and
        /// ChromaKeyHue sets the color and hue flags to true and the other four to false.
        /// </summary>
        public void UpdateChromaKeyRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            ChromaKeyColorRevertable = revertableProperties.Intersect(ChromaKeyColorComponents()).Any();
            ChromaKeyToleranceRevertable = revertableProperties.Contains(PropertyType.ChromaKeyTolerance);
            ChromaKeySoftnessRevertable = revertableProperties.Contains(PropertyType.ChromaKeySoftness);
            ChromaKeyHueRevertable = revertableProperties.Contains(PropertyType.ChromaKeyHue);
            ChromaKeyDefringeRevertable = revertableProperties.Contains(PropertyType.ChromaKeyDefringe);
            ChromaKeyInvertRevertable = revertableProperties.Contains(PropertyType.ChromaKeyInvert);
        }

        /// <summary>
        /// Reverts the whole effect: the five scalar properties plus the four color channels, nine
        /// property types in all, passed under the effect name taken from nameof, which is
        /// "ChromaKey".
        /// </summary>
        private void RevertChromaKey()
        {
            var propertyTypesToRevert =
                new List<PropertyType>
                {
                    PropertyType.ChromaKeyTolerance,
                    PropertyType.ChromaKeySoftness,
                    PropertyType.ChromaKeyHue,
                    PropertyType.ChromaKeyDefringe,
                    PropertyType.ChromaKeyInvert,
                }.Concat(ChromaKeyColorComponents());
            _propertiesPanel.RevertEffect(
                nameof(EffectPropertyIndexes.ChromaKey),
                propertyTypesToRevert,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Lazily created and reused, and it can always execute, so reverting the whole effect is
        /// available even when no Revertable flag is set.
        /// </summary>
        public ICommand RevertChromaKeyCommand =>
                _revertChromaKeyCommand ??=
                new RelayCommand(() =>
                {
                    RevertChromaKey();
                },
                () =>
                {
                    return true;
                });
        private ICommand _revertChromaKeyCommand;

        /// <summary>
        /// Reverts all four color channels together, matching how CommitChromaKeyColor writes them
        /// as one set.
        /// </summary>
        public ICommand RevertChromaKeyColorCommand =>
                _revertChromaKeyColorCommand ??=
                new RelayCommand(() =>
                {
                    _propertiesPanel.
                    RevertPropertyValues(ChromaKeyColorComponents(), _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () =>
                {
                    return true;
                });
        private ICommand _revertChromaKeyColorCommand;

        /// <summary>
        /// Reverts only tolerance through the revert setter and leaves the locally held
        /// ChromaKeyTolerance value as it is.
        /// </summary>
        public ICommand RevertChromaKeyToleranceCommand =>
                _revertChromaKeyToleranceCommand ??=
                new RelayCommand(() =>
                {
                    _propertiesPanel.
                    RevertPropertyValue(PropertyType.ChromaKeyTolerance, _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () =>
                {
                    return true;
                });
        private ICommand _revertChromaKeyToleranceCommand;

        /// <summary>
        /// Like the tolerance revert, it affects only softness on the panel.
        /// </summary>
        public ICommand RevertChromaKeySoftnessCommand =>
                _revertChromaKeySoftnessCommand ??=
                new RelayCommand(() =>
                {
                    _propertiesPanel.
                    RevertPropertyValue(PropertyType.ChromaKeySoftness, _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () =>
                {
                    return true;
                });
        private ICommand _revertChromaKeySoftnessCommand;

        /// <summary>
        /// Like the tolerance revert, it affects only hue on the panel.
        /// </summary>
        public ICommand RevertChromaKeyHueCommand =>
                _revertChromaKeyHueCommand ??=
                new RelayCommand(() =>
                {
                    _propertiesPanel.
                    RevertPropertyValue(PropertyType.ChromaKeyHue, _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () =>
                {
                    return true;
                });
        private ICommand _revertChromaKeyHueCommand;

        /// <summary>
        /// Like the tolerance revert, it affects only defringe on the panel.
        /// </summary>
        public ICommand RevertChromaKeyDefringeCommand =>
                _revertChromaKeyDefringeCommand ??=
                new RelayCommand(() =>
                {
                    _propertiesPanel.
                    RevertPropertyValue(PropertyType.ChromaKeyDefringe, _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () =>
                {
                    return true;
                });
        private ICommand _revertChromaKeyDefringeCommand;

        /// <summary>
        /// Reverts invert on the panel whatever the local tri-state value is, including null for a
        /// mixed selection.
        /// </summary>
        public ICommand RevertChromaKeyInvertCommand =>
                _revertChromaKeyInvertCommand ??=
                new RelayCommand(() =>
                {
                    _propertiesPanel.
                    RevertPropertyValue(PropertyType.ChromaKeyInvert, _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () =>
                {
                    return true;
                });
        private ICommand _revertChromaKeyInvertCommand;

        #endregion Revertable

        /// <summary>
        /// Returns a new list on each call in R, G, B, A order. It is the single definition of
        /// which property types make up the color, shared by the revertable check, the whole-effect
        /// revert and the color revert.
        /// </summary>
        public IEnumerable<PropertyType> ChromaKeyColorComponents()
        {
            return new List<PropertyType>
            {
                PropertyType.ChromaKeyColorR,
                PropertyType.ChromaKeyColorG,
                PropertyType.ChromaKeyColorB,
                PropertyType.ChromaKeyColorA,
            };
        }
    }
}
