namespace WPFCommonFiles.Interfaces
{
    // Handles registering custom transitions
    public interface ITransitionGate
    {
        /// <summary>
        /// Registers a transition under a name from the given code string.
        /// </summary>
        void AddCustomTransition(string name, string code);
    }
}
