/*
 * Chooses between allowing only one running instance and allowing several.
 */
namespace WPFSharedFiles.SingleInstance
{
    public enum AllowedInstances
    {
        OnlySingleInstance,
        AllowMultipleInstances        
    }
}
