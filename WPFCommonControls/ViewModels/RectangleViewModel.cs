/*
 * Holds one Rect for binding. Either constructor stores it without raising a change, and setting
 * Rect raises PropertyChanged only when the new rectangle differs; Rect compares by position and
 * size.
 */
using System.Windows;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonControls.ViewModels
{
    /// <summary>
    /// A rectangle that a view can bind to.
    /// </summary>
    public class RectangleViewModel : ViewModelBase
    {
        private Rect _rect;

        public RectangleViewModel(Rect rect)
        {
            _rect = rect;
        }

        public RectangleViewModel(double x, double y, double width, double height)
            : this(new Rect(x, y, width, height))
        {
        }

        public Rect Rect
        {
            get => _rect;
            set => SetProperty(ref _rect, value);
        }
    }
}
