// Stand-in for the WiX v3 bootstrapper core: the relation to an installed product.
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// How the bundle relates to a related product already on the machine.
    /// </summary>
    public enum RelatedOperation
    {
        None,
        Downgrade,
        MajorUpgrade
    }
}
