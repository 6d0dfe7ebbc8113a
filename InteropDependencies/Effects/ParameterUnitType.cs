namespace InteropDependencies.Effects
{
    /// <summary>
    /// The unit in which the engine reports an effect or behavior parameter.
    /// </summary>
    public enum ParameterUnitType
    {
        None,
        Float,
        Percent,
        Percentage,
        Angle,
        Degree,
        Seconds,
        Second,
        ParameterUnitTypeNone,
        ParameterUnitTypePercent,
        ParameterUnitTypeAngle,
        ParameterUnitTypeSeconds,
        Radians,
        Pixels,
        Normalized,
        Undefined,
        Unknown
    }
}
