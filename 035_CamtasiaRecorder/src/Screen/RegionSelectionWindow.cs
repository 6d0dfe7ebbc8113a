using System.Drawing;
using System.Windows;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Events;
using Prism.Events;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// The frame shown over the screen area that is recorded. It is owned by the recorder window,
    /// which shows and hides it; it takes no clicks and no taskbar entry, and moves to each newly
    /// selected area.
    /// </summary>
    public class RegionSelectionWindow : Window
    {
        public RegionSelectionWindow(IRecorderConfig recorderConfig, IEventAggregator eventAggregator)
        {
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = System.Windows.Media.Brushes.Transparent;
            BorderBrush = System.Windows.Media.Brushes.Gold;
            BorderThickness = new Thickness(2);
            ShowInTaskbar = false;
            ShowActivated = false;
            Topmost = true;
            IsHitTestVisible = false;

            var area = recorderConfig.ScreenConfig.CaptureRect;
            if (area.IsEmpty)
            {
                area = new Rectangle(0, 0, (int)SystemParameters.PrimaryScreenWidth, (int)SystemParameters.PrimaryScreenHeight);
            }

            MoveTo(area);
            eventAggregator.GetEvent<MoveSelectionWindowEvent>().Subscribe(MoveTo);
        }

        private void MoveTo(Rectangle area)
        {
            Left = area.Left;
            Top = area.Top;
            Width = area.Width;
            Height = area.Height;
        }
    }
}
