/*
 * Radio button that carries an extra Instruction text as a dependency property, so it can be bound
 * and styled in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Dialogs;
public class CommandTextButton: RadioButton
{
    public static readonly DependencyProperty InstructionProperty = DependencyProperty.Register(
        "Instruction", typeof(string), typeof(CommandTextButton), new PropertyMetadata(string.Empty));

    public string Instruction
    {
        get => (string)GetValue(InstructionProperty);
        set => SetValue(InstructionProperty, value);
    }
}
