namespace InteropDependencies.Model
{
    /// <summary>
    /// The engine's library of add-on effects and transitions.
    /// </summary>
    public interface IAddOnsLibraryGate
    {
        /// <summary>
        /// Registers the add-on that the JSON describes; false when the engine rejects it.
        /// </summary>
        bool RegisterAddOn(string jsonContent);
    }
}
