using System.Windows.Input;

namespace WPFTimeline.VUMeter
{
    /// <summary>
    /// Contract for the held maximum peak readout.
    /// </summary>
    public interface IMaxPeakViewModel
    {
        /// <summary>
        /// Command to reset the max peak.
        /// </summary>
        ICommand ResetMaxPeakCommand { get; }

        /// <summary>
        /// The maximum peak level in dB.
        /// </summary>
        float MaxPeakInDecibels { get; }

        /// <summary>
        /// Prepares the viewmodel; call this before relying on the command or the value above.
        /// </summary>
        void Initialize();
    }
}
