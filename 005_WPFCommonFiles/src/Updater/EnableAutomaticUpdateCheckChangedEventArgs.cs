/*
 * Carries the new value of the automatic update check flag.
 */
namespace WPFCommonFiles.Updater
{
    public class EnableAutomaticUpdateCheckChangedEventArgs : EventArgs
    {
        public EnableAutomaticUpdateCheckChangedEventArgs(bool enabled)
        {
            Enabled = enabled;
        }
        
        public bool Enabled { get; }
    }
}
