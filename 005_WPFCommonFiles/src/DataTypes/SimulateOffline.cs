/*
 * Holds a settable flag for pretending to be offline.
 */
namespace WPFCommonFiles.DataTypes;

public class SimulateOffline : ISimulateOffline
{
    public bool PretendOffline { get; set; }
}
