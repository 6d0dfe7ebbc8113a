using System.Runtime.InteropServices;

// Stands in for the C++ runtime's sized operator delete that the mixed-mode assembly linked.
/// <summary>
/// Frees native blocks the way C++ delete does; the size is the one the block was created with.
/// </summary>
internal static class Module1
{
    public static unsafe void delete(void* block, uint size)
    {
        NativeMemory.Free(block);
    }
}
