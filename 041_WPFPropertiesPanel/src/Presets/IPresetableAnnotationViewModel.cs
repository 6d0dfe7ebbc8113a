/*
 * Exposes one command that makes a preset from an annotation.
 */
using System.Windows.Input;

namespace WPFPropertiesPanel.Presets
{
    public interface IPresetableAnnotationViewModel
    {
        ICommand MakeAnnotationPresetCommand { get; }
    }
}
