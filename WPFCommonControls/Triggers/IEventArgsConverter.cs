namespace WPFCommonControls.Triggers
{
    /// <summary>
    /// Turns the arguments of an event into the parameter passed on to a command.
    /// </summary>
    public interface IEventArgsConverter
    {
        /// <summary>
        /// Returns the command parameter for the event arguments <paramref name="value"/>;
        /// <paramref name="parameter"/> is the converter parameter the trigger was given.
        /// </summary>
        object Convert(object value, object parameter);
    }
}
