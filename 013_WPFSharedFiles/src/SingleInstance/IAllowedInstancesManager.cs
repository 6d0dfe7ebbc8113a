/*
 * Holds the current choice between single and multiple application instances.
 */
namespace WPFSharedFiles.SingleInstance
{
    public interface IAllowedInstancesManager
    {
        AllowedInstances AllowedInstancesChoice { get; set; }
    }
}
