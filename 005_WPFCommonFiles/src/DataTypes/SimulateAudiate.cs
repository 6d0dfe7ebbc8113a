/*
 * Holds a settable flag for pretending to be uninstalled.
 */
namespace WPFCommonFiles.DataTypes;

public class SimulateAudiate : ISimulateAudiate
{
    public bool PretendUninstalled { get; set; }
}
