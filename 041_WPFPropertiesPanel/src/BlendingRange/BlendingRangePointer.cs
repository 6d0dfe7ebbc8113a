/*
 * Models one point of a blending range, holding brightness and intensity as percentages. Each
 * changed value is sent to the properties panel as a fraction, using the property type given at
 * construction and a setter looked up by category on every change. NextPointer and BuddyPointer
 * are settable links that this class only stores.
 */
using InteropDependencies.PropertiesPanel;
using Prism.Mvvm;
using System;
using System.Diagnostics;
using WPFCommonFiles.BlendingRange;
using WPFCommonFiles.DataTypes;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.BlendingRange
{
	[DebuggerDisplay("Brightness: {Brightness}; Intensity: {Intensity}")]
	public class BlendingRangePointer : BindableBase, IBlendingRangePointer
	{
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IGetPropertySetterProvider _propertySetterProvider;
		private readonly PropertyType _intensityPropertyType;
		private readonly PropertyCategory _propertyCategory;
		private double _brightness;
		private double _intensity;

		public BlendingRangePointer(bool isIntensityCompatible, bool hasIntensity, bool isStartPointer, bool isShadow,
			PropertyType brightnessPropertyType,
			PropertyType intensityPropertyType,
			PropertyCategory propertyCategory,
			IPropertiesPanel propertiesPanel,
			IGetPropertySetterProvider propertySetterProvider)
		{
			// Intensity is editable only when the pointer is both compatible and has one; a
			// compatible pointer without intensity is fixed at 100 instead of 0.
			CanChangeIntensity = isIntensityCompatible && hasIntensity;
			if (isIntensityCompatible && !hasIntensity)
			{
				_intensity = 100;
			}

			IsStartPointer = isStartPointer;
			IsShadow = isShadow;
			BrightnessPropertyType = brightnessPropertyType;
			_intensityPropertyType = intensityPropertyType;
			_propertyCategory = propertyCategory;
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			_propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));
		}

		public double Brightness
		{
			get => _brightness;
			set
			{
				if (SetProperty(ref _brightness, value))
				{
					// SetProperty returns true only on a real change, so setting the same value
					// again sends nothing; the percent becomes a fraction, e.g. 75 becomes 0.75.
					_propertiesPanel.ChangeEffectDoublePropertyValue(BrightnessPropertyType, (value / 100),
						_propertySetterProvider.GetPropertySetter(_propertyCategory));
				}
			}
		}

		public double Intensity
		{
			get => _intensity;
			set
			{
				// When intensity is locked, the short-circuit skips SetProperty, so the field
				// keeps its value and no change notification fires.
				if (CanChangeIntensity && SetProperty(ref _intensity, value))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(_intensityPropertyType, (value / 100),
						_propertySetterProvider.GetPropertySetter(_propertyCategory));
				}
			}
		}

		public PropertyType BrightnessPropertyType { get; }
		public bool CanChangeIntensity { get; }

		public bool IsStartPointer { get; }

		public bool IsShadow { get; }

		public IBlendingRangePointer NextPointer { get; set; }

		public IBlendingRangePointer BuddyPointer { get; set; }
	}
}
