/*
 * Contract for a blending range view model. It has update calls for the channel, for brightness
 * per property type and for intensity, preset handling, revertable and indeterminate property
 * sets, and an event and flag for whether the preset can revert.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.BlendingRange;

public interface IBlendingRangeViewModel
{
    event EventHandler IsPresetRevertibleChanged;
    bool IsPresetRevertable { get; }
    void UpdateChannelParameter(int value);

    void UpdateBrightnessParameter(PropertyType propertyType, double value);

    void UpdateIntensityParameter(double value);

    void UpdatePreset();

    void SetPresetNull();
    void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties);
}
