/*
 * Timeline control whose disposal passes on to its bound TimelineViewModel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for Timeline.xaml
    /// </summary>
    public partial class Timeline : Border, IDisposable
    {
        public Timeline()
        {
            InitializeComponent();
        }
        #region IDisposable Methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The view model is disposed only on the explicit path and only when DataContext is a
        /// TimelineViewModel; otherwise nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                (DataContext as TimelineViewModel)?.Dispose();
            }
        }

        #endregion
    }
}
