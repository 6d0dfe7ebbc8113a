/*
 * Describes one choice offered in the dialog: its caption, instruction, enabled flag, and the data
 * handed back when it is chosen.
 */
namespace WPFCommonFiles.ViewModel;

public class CommandOption
{
    public string Caption { get; set; }

    public string Instruction { get; set; }

    public bool Enabled { get; set; }

    public object Data { get; set; }
}
