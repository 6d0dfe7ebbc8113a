/*
 * Holds an integer volume level and raises change notifications through SetProperty, so bound
 * meters update.
 */
namespace CamtasiaRecorder.AudioMeter
{
    using Prism.Mvvm;

    public class AudioVolumeViewModel : BindableBase
    {
        private int _volume;

        public int Volume
        {
            get { return _volume; }
            set { SetProperty(ref _volume, value); }
        }
    }
}
