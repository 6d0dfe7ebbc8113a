/*
 * Holds a bindable open flag and the left, top, width and height values of a selection rectangle.
 * Each setter goes through the base class's SetProperty, so bound views are notified.
 */
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.ViewModel
{
    public class MultiSelectRectangleManagerBase : ViewModelBase
    {
        private bool _isOpen;
        private double _left;
        private double _top;
        private double _width;
        private double _height;

        public bool IsOpen
        {
            get => _isOpen;
            set => SetProperty(ref _isOpen, value);
        }

        public double Left
        {
            get => _left;
            set => SetProperty(ref _left, value);
        }

        public double Top
        {
            get => _top;
            set => SetProperty(ref _top, value);
        }

        public double Width
        {
            get => _width;
            set => SetProperty(ref _width, value);
        }

        public double Height
        {
            get => _height;
            set => SetProperty(ref _height, value);
        }
    }
}
