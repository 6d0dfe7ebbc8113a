namespace WPFCommonFiles.DataTypes;

/// <summary>
/// A debug switch that makes network callers behave as if the machine were offline.
/// </summary>
public interface ISimulateOffline
{
    bool PretendOffline { get; set; }
}
