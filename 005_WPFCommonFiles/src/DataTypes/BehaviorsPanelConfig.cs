namespace WPFCommonFiles.DataTypes;

/// <summary>
/// The behaviors panel's last selected category.
/// </summary>
public class BehaviorsPanelConfig
{
    public int BehaviorCategory { get; set; }
}
