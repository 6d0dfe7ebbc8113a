using InteropDependencies.Effects;

namespace InteropDependencies.Model
{
    /// <summary>
    /// One parameter of an effect, caption style or transition as the engine describes it: its
    /// name, current value, limits, unit and the kind of control that edits it. The value is boxed
    /// (a double, bool, string or color, depending on the parameter).
    /// </summary>
    public class DynamicProperty
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public object DefaultValue { get; set; }

        public object MinValue { get; set; }

        public object MaxValue { get; set; }

        public ParameterUnitType UnitType { get; set; }

        public ParameterUserInterfaceType UserInterfaceType { get; set; }

        /// <summary>
        /// True when the selection holds different values for this parameter.
        /// </summary>
        public bool IsIndeterminate { get; set; }

        /// <summary>
        /// True when the value differs from the default, so it can be reverted.
        /// </summary>
        public bool IsRevertible { get; set; }
    }
}
