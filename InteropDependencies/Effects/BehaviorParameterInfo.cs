namespace InteropDependencies.Effects
{
    /// <summary>
    /// One named parameter of a behavior's sub-behavior as the engine reports it: its value, its
    /// range and unit, and the control the panel shows it with.
    /// </summary>
    public class BehaviorParameterInfo
    {
        public string Name { get; set; }
        public double CurrentValue { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public bool IsRevertable { get; set; }
        public ParameterUnitType UnitType { get; set; }
        public ParameterUserInterfaceType InterfaceType { get; set; }
    }
}
