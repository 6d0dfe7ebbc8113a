namespace WPFCommonFiles.DataTypes;

/// <summary>
/// A debug switch that makes the editor behave as if Audiate were not installed.
/// </summary>
public interface ISimulateAudiate
{
    bool PretendUninstalled { get; set; }
}
