/*
 * Polls a native window's outer size on a timer and raises WindowResized once, when the size
 * differs from the size captured at construction and the window is not minimized, then stops
 * polling. The baseline is taken in the constructor, so a resize that happens before StartNotifier
 * is called still counts at the first tick. Nothing is checked until StartNotifier is called.
 */
using System;
using System.Drawing;

using WPFSharedFiles.DpiAware;
using WPFSharedFiles;
using ObsaDex.Win32;
using System.Windows.Threading;

namespace CamtasiaRecorder
{
    public sealed class OneTimeWindowResizeNotifier : IWindowResizeNotifier
    {
        public event EventHandler WindowResized;

        private readonly INativeMethodsWrapper _nativeMethodsWrapper;
        private readonly ITimerWrapper _timer;
        private readonly IntPtr _hwnd;
        private Size _initialSize;

        public OneTimeWindowResizeNotifier(INativeMethodsWrapper nativeMethodsWrapper, ITimerWrapperFactory timerWrapperFactory, IntPtr hwnd)
        {
            _nativeMethodsWrapper = nativeMethodsWrapper ?? throw new ArgumentNullException(nameof(nativeMethodsWrapper));
            if (timerWrapperFactory == null)
                throw new ArgumentNullException(nameof(timerWrapperFactory));
            if (hwnd == IntPtr.Zero)
                throw new ArgumentNullException(nameof(hwnd));
            
            _hwnd = hwnd;
            _initialSize = GetWindowSize(hwnd);

            // Ticks every two seconds at ApplicationIdle priority, so checks run only when the
            // dispatcher has no higher-priority work.
            _timer = timerWrapperFactory.Create(DispatcherPriority.ApplicationIdle, TimeSpan.FromSeconds(2));
            _timer.Tick += OnTimerTick;
        }

        private Size GetWindowSize(IntPtr hwnd)
        {
            RECT rect;

            _nativeMethodsWrapper.GetWindowRect(hwnd, out rect);

            // checked makes an overflowing width or height subtraction throw OverflowException
            // instead of wrapping around.
            return checked(new Size(rect.Right - rect.Left, rect.Bottom - rect.Top));
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            var currentSize = GetWindowSize(_hwnd);
            var minimized = _nativeMethodsWrapper.IsIconic(_hwnd);

            // A size change seen while the window is iconic does not raise the event; the next
            // tick after the window is restored compares again.
            if (currentSize != _initialSize && !minimized)
            {
                WindowResized?.Invoke(this, EventArgs.Empty);
                // Stopping right after raising makes the event fire at most once per start.
                // _initialSize is never refreshed, so after a restart the size is still compared
                // with the construction-time size.
                StopNotifier();
            }
        }

        public void StartNotifier()
        {
            _timer.StartTimer();
        }

        public void StopNotifier()
        {
            _timer.StopTimer();
        }
    }
}
