/*
 * Holds a transition category number for the panel, starting at zero.
 */
namespace WPFCommonFiles.DataTypes;

public class TransitionsPanelConfig
{
    public int TransitionCategory { get; set; } = 0;
}
