/*
 * Exposes the mask effect's settings to the view and keeps them in step with the properties panel
 * in both directions. Each setter that sees a real change writes the value to the panel,
 * converting units on the way: degrees become radians and percent becomes a 0–1 fraction.
 * UpdateProperties reads DynamicProperty values back with the inverse conversions. Every
 * revertible flag raises HasRevertibleProperties, which RevertAllCommand observes as its
 * can-execute state. Per-property revert commands ask the panel to restore one property by name
 * and type tag, while ease-in and ease-out have their own setters and revert calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.Model;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.Mask
{
    public class MaskViewModel : BindableBase, IMaskViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _propertySetterProvider;
        private Shapes _shape;
        private bool _isShapeRevertible;
        /// <summary>
        /// Null when the panel reports the invert value as indeterminate.
        /// </summary>
        private bool? _invert;
        private bool _isInvertRevertible;
        private double _rotate;
        private bool _isRotateRevertible;
        private double _opacity;
        private bool _isOpacityRevertible;
        private double _blend;
        private bool _isBlendRevertible;
        private double _corner;
        private bool _isCornerRevertible;
        private double _easeIn;
        private bool _isEaseInRevertible;
        private double _easeOut;
        private bool _isEaseOutRevertible;

        /// <summary>
        /// Model property names sent to the panel and matched, ignoring case, in UpdateProperties.
        /// </summary>
        private const string ShapePropertyName = "mask-shape";
        private const string InvertPropertyName = "mask-invert";
        private const string RotatePropertyName = "mask-rotation";
        private const string OpacityPropertyName = "mask-opacity";
        private const string BlendPropertyName = "mask-blend";
        private const string CornerPropertyName = "mask-cornerRadius";

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }

        public MaskViewModel(IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState, IPresetableEffectViewModel presetableEffectViewModel, IPropertiesPanel propertiesPanel, IGetPropertySetterProvider propertySetterProvider)
        {
            if (effectModifier == null) { throw new ArgumentNullException(nameof(effectModifier));}
            if (timelineSelectionState == null) { throw new ArgumentNullException(nameof(timelineSelectionState)); }
            if (presetableEffectViewModel == null) { throw new ArgumentNullException(nameof(presetableEffectViewModel)); }
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel)); 
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));

            EffectModifier = effectModifier;
            TimelineSelectionState = timelineSelectionState;
            PresetableEffectViewModel = presetableEffectViewModel;
            // EffectDef reads a static member, so it is usable here before construction finishes.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();

            // ObservesCanExecute re-queries HasRevertibleProperties whenever that property's
            // change is raised, which each Is…Revertible setter does.
            RevertAllCommand = new DelegateCommand(RevertAll).ObservesCanExecute(() => HasRevertibleProperties);

            // The type tag passed to the panel: shape and invert are integer-valued, the rest are
            // doubles.
            RevertShapeCommand = new DelegateCommand(() => RevertProperty(ShapePropertyName, "int"));
            RevertInvertCommand = new DelegateCommand(() => RevertProperty(InvertPropertyName, "int"));
            RevertRotateCommand = new DelegateCommand(() => RevertProperty(RotatePropertyName, "double"));
            RevertOpacityCommand = new DelegateCommand(() => RevertProperty(OpacityPropertyName, "double"));
            RevertBlendCommand = new DelegateCommand(() => RevertProperty(BlendPropertyName, "double"));
            RevertCornerCommand = new DelegateCommand(() => RevertProperty(CornerPropertyName, "double"));

            RevertEaseInCommand = new DelegateCommand(RevertEaseIn);
            RevertEaseOutCommand = new DelegateCommand(RevertEaseOut);

            // Only Oval and Rectangle are offered; Shapes.None stands for an indeterminate value
            // and is not listed.
            MaskShapes = new ObservableCollection<MaskShape>
            {
                new MaskShape(Shapes.Oval),
                new MaskShape(Shapes.Rectangle)
            };
        }

        public EffectDef EffectDef => EffectCollections.MaskDef;

        public ObservableCollection<MaskShape> MaskShapes { get; }

        public Shapes Shape
        {
            get { return _shape; }
            set
            {
                if(_shape != value)
                {
                    _shape = value;
                    // Shapes.None is kept locally to show an indeterminate value but is never
                    // written to the panel.
                    if (value != Shapes.None)
                        _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, ShapePropertyName, (int)value);
                }
                // These notifications fire on every assignment, even an unchanged value.
                // CanChangeCornerRadius depends on Shape, so it is raised too.
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(CanChangeCornerRadius));
            }
        }

        /// <summary>
        /// Corner radius only applies to rectangles.
        /// </summary>
        public bool CanChangeCornerRadius => Shape == Shapes.Rectangle;

        public bool IsShapeRevertible { get { return _isShapeRevertible; } set { if (SetProperty(ref _isShapeRevertible, value)) RaisePropertyChanged(nameof(HasRevertibleProperties)); } }

        public bool? Invert

        {
            get { return _invert; }
            set
            {
                // Null is shown but not written. True is sent as 1 and false as 0.
                if (SetProperty(ref _invert, value) && value.HasValue)
                    _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, InvertPropertyName, value== true ? 1 : 0);
            }
        }
        public bool IsInvertRevertible { get { return _isInvertRevertible; } set { if (SetProperty(ref _isInvertRevertible, value)) RaisePropertyChanged(nameof(HasRevertibleProperties)); } }

        public double Rotate
        {
            // Degrees
            get { return _rotate; }
            // The UI works in degrees and the model in radians: 90 becomes 90 × π/180 ≈ 1.5708.
            set { if (SetProperty(ref _rotate, value))
                    _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, RotatePropertyName, value * (Math.PI / 180.0), _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectProperty));
            }
        }
        public bool IsRotateRevertible { get { return _isRotateRevertible; } set { if (SetProperty(ref _isRotateRevertible, value)) RaisePropertyChanged(nameof(HasRevertibleProperties)); } }

        public double Opacity
        {
            // 0-100%
            get { return _opacity; }
            set { 
                // The UI works in percent and the model in a fraction: 50 becomes 0.5.
                if(SetProperty(ref _opacity, value))
                    _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, OpacityPropertyName, value / 100.0, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectProperty));
            }
        }
        public bool IsOpacityRevertible { get { return _isOpacityRevertible; } set { if (SetProperty(ref _isOpacityRevertible, value)) RaisePropertyChanged(nameof(HasRevertibleProperties)); } }
        
        public double Blend
        {
            // 0-100%
            get { return _blend; }
            // Same percent-to-fraction conversion as Opacity: 100 becomes 1.0.
            set { if(SetProperty(ref _blend, value))
                    _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, BlendPropertyName, value / 100.0, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectProperty));
            }
        }
        public bool IsBlendRevertible { get { return _isBlendRevertible; } set { if (SetProperty(ref _isBlendRevertible, value)) RaisePropertyChanged(nameof(HasRevertibleProperties)); } }

        public double Corner
        {
            get { return _corner; }
            // Written to the panel without unit conversion.
            set { if(SetProperty(ref _corner, value))
                    _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, CornerPropertyName, value, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectProperty));
                }
        }
        public bool IsCornerRevertible { get { return _isCornerRevertible; } set { if (SetProperty(ref _isCornerRevertible, value)) RaisePropertyChanged(nameof(HasRevertibleProperties)); } }

        public double EaseIn
        {
            // Seconds
            get { return _easeIn; }
            // The effect is identified by the string "Mask", produced by nameof(Mask).
            set { if(SetProperty(ref _easeIn, value))
                    _propertiesPanel.ChangeEffectEaseIn(nameof(Mask), value);
            }
        }
        public bool IsEaseInRevertible { get { return _isEaseInRevertible; } set { if (SetProperty(ref _isEaseInRevertible, value)) RaisePropertyChanged(nameof(HasRevertibleProperties)); } }

        public double EaseOut
        {
            // Seconds
            get { return _easeOut; }
            set { if(SetProperty(ref _easeOut, value))
                    _propertiesPanel.ChangeEffectEaseOut(nameof(Mask), value);
            }
        }
        public bool IsEaseOutRevertible { get { return _isEaseOutRevertible; } set { if (SetProperty(ref _isEaseOutRevertible, value)) RaisePropertyChanged(nameof(HasRevertibleProperties)); } }

        public ICommand RevertAllCommand { get; }

        public ICommand RevertShapeCommand { get; }
        public ICommand RevertInvertCommand { get; }
        public ICommand RevertRotateCommand { get; }
        public ICommand RevertOpacityCommand { get; }
        public ICommand RevertBlendCommand { get; }
        public ICommand RevertCornerCommand { get; }
        public ICommand RevertEaseInCommand { get; }
        public ICommand RevertEaseOutCommand { get; }

        private void RevertAll()
        {
            // Reverts every mask property in one panel call. It passes the revert setter from the
            // provider rather than the one used for edits.
            _propertiesPanel.RevertAllEffectProperties(EffectDef.ModelName, _propertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperty(string propertyName, string propertyType)
        {
            // The type tag tells the panel how to read the stored value back.
            _propertiesPanel.RevertEffectPropertyValue(EffectDef.ModelName, propertyName, propertyType, _propertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertEaseIn()
        {
            // Ease values have their own revert calls, which take no type tag or setter.
            _propertiesPanel.RevertEffectEaseIn(EffectDef.ModelName);
        }

        private void RevertEaseOut()
        {
            _propertiesPanel.RevertEffectEaseOut(EffectDef.ModelName);
        }

        /// <summary>
        /// True if any of the eight flags is set; this drives RevertAllCommand's can-execute state.
        /// </summary>
        public bool HasRevertibleProperties => IsShapeRevertible ||
                                               IsInvertRevertible ||
                                               IsRotateRevertible ||
                                               IsOpacityRevertible ||
                                               IsBlendRevertible ||
                                               IsCornerRevertible ||
                                               IsEaseInRevertible ||
                                               IsEaseOutRevertible;

        /// <summary>
        /// Applies panel values through the public setters, so any value that differs from the
        /// current one is also written back to the panel. A name missing from properties leaves
        /// that property and its flag unchanged.
        /// </summary>
        public void UpdateProperties(IEnumerable<DynamicProperty> properties)
        {
            DynamicProperty GetPropertyFromName(string propertyName)
            {
                // Case-insensitive lookup: the first match wins, and null is returned when the
                // name is absent.
                return properties.FirstOrDefault(p => p.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
            }

            DynamicProperty property;

            if ((property = GetPropertyFromName(ShapePropertyName)) != null)
            {        
                // An indeterminate shape maps to Shapes.None, which the Shape setter does not send
                // back.
                Shape = property.IsIndeterminate ? Shapes.None : (Shapes)property.Value;
                IsShapeRevertible = property.IsRevertible;
            }


            if ((property = GetPropertyFromName(InvertPropertyName)) != null)
            {
                // Any positive stored integer counts as inverted: 1 gives true and 0 gives false.
                Invert = property.IsIndeterminate ? null : (int)property.Value > 0;

                IsInvertRevertible = property.IsRevertible;
            }

            if ((property = GetPropertyFromName(RotatePropertyName)) != null)
            {
                // Radians from the model back to degrees: π/2 becomes 90.
                Rotate = (double)property.Value * (180.0 / Math.PI);
                IsRotateRevertible = property.IsRevertible;
            }

            if ((property = GetPropertyFromName(OpacityPropertyName)) != null)
            {
                // Fraction back to percent: 0.25 becomes 25.
                Opacity = (double)property.Value * 100.0;
                IsOpacityRevertible = property.IsRevertible;
            }

            if ((property = GetPropertyFromName(BlendPropertyName)) != null)
            {
                Blend = (double)property.Value * 100.0;
                IsBlendRevertible = property.IsRevertible;
            }

            if ((property = GetPropertyFromName(CornerPropertyName)) != null)
            {
                // Taken as stored, matching the unconverted write in the Corner setter.
                Corner = (double)property.Value;
                IsCornerRevertible = property.IsRevertible;
            }
        }

        public void UpdateEasingData(EffectEasingData effectEasingData)
        {
            // The fields are set directly so the values are not pushed back to the panel.
            SetProperty(ref _easeIn, effectEasingData.EaseInSeconds, nameof(EaseIn));
            SetProperty(ref _easeOut, effectEasingData.EaseOutSeconds, nameof(EaseOut));
            // The flags go through their setters so HasRevertibleProperties and the revert-all
            // command update.
            IsEaseInRevertible = effectEasingData.IsEaseInRevertible;
            IsEaseOutRevertible = effectEasingData.IsEaseOutRevertible;
        }
    }
}
