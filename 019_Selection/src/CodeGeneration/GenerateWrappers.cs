namespace CodeGeneration;

/// <summary>
/// Which interop wrappers the code generator writes for an interface.
/// </summary>
public enum GenerateWrappers
{
    Controller
}
