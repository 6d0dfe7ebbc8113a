/*
 * Holds one typed option with an id and a default, also reachable through the untyped
 * IRecorderOption interface. The object setters cast to T, so assigning a value of another type
 * throws InvalidCastException. Clone copies the id and both values into a new option.
 */
namespace CamtasiaRecorder.Models
{
    public class RecorderOption<T> : IRecorderOption
    {
        public string Id { get; set; }
        public T Value { get; set; }
        public T DefaultValue { get; set; }
        object IRecorderOption.Value { get => Value; set => Value = (T)value; }
        object IRecorderOption.DefaultValue { get => DefaultValue; set => DefaultValue = (T)value; }

        /// <summary>
        /// For a reference-type T, the clone shares the same Value and DefaultValue objects.
        /// </summary>
        public IRecorderOption Clone()
        {
            return new RecorderOption<T>
            {
                Id = Id,
                Value = Value,
                DefaultValue = DefaultValue
            };
        }
    }
}
