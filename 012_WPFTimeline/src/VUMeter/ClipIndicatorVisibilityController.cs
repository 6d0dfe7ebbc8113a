/*
 * Shows a clip indicator element and hides it again after a given number of seconds, using a timer
 * that stops itself on its first tick so it fires once per showing.
 */
namespace WPFTimeline.VUMeter
{
    using System;
    using System.Windows;
    using WPFSharedFiles;

    public class ClipIndicatorVisibilityController : IClipIndicatorVisibilityController
    {
        private readonly ITimerWrapper _timer;
        private readonly FrameworkElement _clipIndicator;

        public ClipIndicatorVisibilityController(FrameworkElement clipIndicator, ITimerWrapper timer)
        {
            this._clipIndicator = clipIndicator ?? throw new ArgumentNullException(nameof(clipIndicator));
            this._timer = timer ?? throw new ArgumentNullException(nameof(timer));
            this._timer.Tick += this.OnTimerTick;
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            this._clipIndicator.Visibility = Visibility.Hidden;
            this._timer.StopTimer();
        }

        public void ShowClipIndicator(double duration)
        {
            this._clipIndicator.Visibility = Visibility.Visible;

            // The interval is only changed when the requested duration differs, and the timer is
            // stopped before the change.
            if (this._timer.Interval.TotalSeconds != duration)
            {
                this._timer.StopTimer();
                this._timer.Interval = TimeSpan.FromSeconds(duration);
            }

            this._timer.StartTimer();
        }
    }
}
