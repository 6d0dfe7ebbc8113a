using InteropDependencies.Effects;

namespace InteropDependencies.Transitions
{
    /// <summary>
    /// One adjustable attribute of a transition (its name, the control that edits it, its range and
    /// its value). Values are boxed so one type serves numbers, flags and directions alike.
    /// </summary>
    public class TransitionAttribute
    {
        public TransitionAttribute(string name, ParameterUserInterfaceType userInterfaceType, object defaultValue, object minValue,
            object maxValue, object value)
        {
            Name = name;
            UserInterfaceType = userInterfaceType;
            DefaultValue = defaultValue;
            MinValue = minValue;
            MaxValue = maxValue;
            Value = value;
        }

        public string Name { get; }

        public ParameterUserInterfaceType UserInterfaceType { get; }

        public object DefaultValue { get; }

        public object MinValue { get; }

        public object MaxValue { get; }

        /// <summary>
        /// The attribute's current value; set it, then hand the attribute to the properties panel to
        /// apply the change.
        /// </summary>
        public object Value { get; set; }
    }
}
