using System.Windows.Input;

namespace WPFCommonControls.Interfaces
{
    /// <summary>
    /// A view that offers colors to pick from; picking one runs <see cref="SelectColorCommand"/>
    /// with the color.
    /// </summary>
    public interface IColorSelector
    {
        ICommand SelectColorCommand { get; set; }
    }
}
