/*
 * One tick of the meter scale, holding its pixel offset from the top, the horizontal offset that
 * right-aligns its label, and the decibel number shown, each raising change notification.
 */
namespace WPFTimeline.VUMeter
{
    using System.Windows;
    using WPFCommonViewModel.ViewModel;

    public class VUMeterTickViewModel: ViewModelBase
    {
        private int _verticalOffset;
        private int _horizontalTextOffset;
        private int _decibel;

        public int VerticalOffset
        {
            get => this._verticalOffset;
            set => this.SetProperty(ref this._verticalOffset, value);
        }

        public int HorizontalTextOffset
        {
            get => this._horizontalTextOffset;
            set => this.SetProperty(ref this._horizontalTextOffset, value);
        }

        public int Decibel
        {
            get => this._decibel;
            set => this.SetProperty(ref this._decibel, value);
        }
    }
}
