using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace WPFCommonFiles.CustomControls;

/// <summary>
/// A name shown as text that its template (with a PART_TextBox) lets the user edit; automation
/// reads it as a read-only edit field.
/// </summary>
public class EditableTextBlock : Control
{
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
        nameof(Text), typeof(string), typeof(EditableTextBlock),
        new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    protected override AutomationPeer OnCreateAutomationPeer() => new EditableTextBlockAutomationPeer(this);
}
