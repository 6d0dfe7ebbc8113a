/*
 * Carries the updater state that has just become current to subscribers.
 */
using WPFCommonFiles.Updater.States;

namespace WPFCommonFiles.Updater
{
    public class UpdaterStateChangedEventArgs : EventArgs
    {
        public IUpdaterState UpdaterState { get; set; }
    }
}
