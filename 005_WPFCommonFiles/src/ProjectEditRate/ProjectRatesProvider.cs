/*
 * Keeps the project's edit rate and frame rate in step with change events from the rates gate,
 * which it subscribes to when built, and exposes both as bindable properties. When the frame rate
 * changes, it also raises FrameRateChanged with the old and new rates so listeners can convert
 * frame positions. Both rates start at 30.
 */
using System;
using InteropDependencies.Project;
using Prism.Mvvm;

namespace WPFCommonFiles.ProjectEditRate
{
    public class ProjectRatesProvider : BindableBase, IProjectRatesProvider
    {
        public ProjectRatesProvider(IProjectRatesGate projectRatesGate)
        {
            if (projectRatesGate == null) throw new ArgumentNullException(nameof(projectRatesGate));

            projectRatesGate.ProjectRatesChanged += ProjectRatesChangedHandler;
        }

        private long _editRate = 30;

        public long EditRate
        {
            get { return _editRate; }
            private set
            {
                SetProperty(ref _editRate, value);
            }
        }

        private int _frameRate = 30;

        public int FrameRate
        {
            get { return _frameRate; }
            private set
            {
                SetProperty(ref _frameRate, value);
            }
        }

        /// <summary>
        /// This is integer division, so the result truncates: an edit rate of 600 at 30 fps gives
        /// 20, 1000 at 30 gives 33, and the defaults give 1.
        /// </summary>
        public long DurationPerFrame => EditRate / FrameRate;

        public event EventHandler<FrameRateChangedEventArgs> FrameRateChanged;

        private void ProjectRatesChangedHandler(object sender, ProjectRatesChangedEventArgs e)
        {
            // Make sure we get values greater than zero before raising an OnPropertyChanged.
            if (e.FrameRate <= 0 || e.EditRate <= 0)
                return;

            EditRate = e.EditRate;

            if (e.FrameRate != FrameRate)
            {
                // The arguments are built before FrameRate is updated so that OldFrameRate holds
                // the previous value. FrameRate is then set before the event fires, so handlers
                // reading this provider already see the new rate.
                var frameRateChangedEventArgs = new FrameRateChangedEventArgs
                {
                    OldFrameRate = FrameRate,
                    NewFrameRate = e.FrameRate
                };

                FrameRate = e.FrameRate;

                FrameRateChanged?.Invoke(this, frameRateChangedEventArgs);
            }

            // Raised on every accepted update, even when neither rate changed, because
            // DurationPerFrame is computed and has no setter to raise its own notification.
            RaisePropertyChanged("DurationPerFrame");
        }
    }
}
