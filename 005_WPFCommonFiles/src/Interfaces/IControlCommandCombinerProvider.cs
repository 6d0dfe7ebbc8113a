// ReSharper disable CheckNamespace

using InteropDependencies.Project;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Exposes a get-only IControlCommandCombiner, which callers can read but not replace.
    /// </summary>
    public interface IControlCommandCombinerProvider
    {
        IControlCommandCombiner ControlCommandCombiner { get;  }
    }
}
