/*
 * Supplies a mutex name for the single-instance code.
 */
namespace WPFSharedFiles.SingleInstance
{
    public interface IMutexNameProvider
    {
        string GetMutexName();
    }
}
