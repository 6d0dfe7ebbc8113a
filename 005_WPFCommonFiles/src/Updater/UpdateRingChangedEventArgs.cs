/*
 * Carries the update ring value that was just set.
 */
using TorroTro;

namespace WPFCommonFiles.Updater
{
    public class UpdateRingChangedEventArgs : EventArgs
    {
        public UpdateRingChangedEventArgs(Ring ring)
        {
            Ring = ring;
        }
        public Ring Ring { get; }
    }
}
