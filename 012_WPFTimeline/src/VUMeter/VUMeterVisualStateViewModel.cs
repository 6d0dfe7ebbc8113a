/*
 * View model holding whether the VU meter is open, raising change notification when the flag
 * changes.
 */
namespace WPFTimeline.VUMeter
{
    using WPFCommonViewModel.ViewModel;

    public class VUMeterVisualStateViewModel : ViewModelBase, IVUMeterVisualState
    {
        private bool _isOpen;

        public bool IsOpen
        {
            get => this._isOpen;
            set => this.SetProperty(ref this._isOpen, value);
        }
    }
}
