using System.Windows;
using System.Windows.Media;
using CamtasiaRecorder.Config;

namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// The frame shown over the screen area that is recorded. It is owned by the recorder window,
    /// which shows and hides it; it takes no clicks and no taskbar entry.
    /// </summary>
    public class RegionSelectionWindow : Window
    {
        public RegionSelectionWindow(IRecorderConfig recorderConfig)
        {
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = Brushes.Transparent;
            BorderBrush = Brushes.Gold;
            BorderThickness = new Thickness(2);
            ShowInTaskbar = false;
            ShowActivated = false;
            Topmost = true;
            IsHitTestVisible = false;

            var area = recorderConfig.ScreenConfig.CaptureRect;
            if (area.IsEmpty)
            {
                area = new System.Drawing.Rectangle(0, 0, (int)SystemParameters.PrimaryScreenWidth, (int)SystemParameters.PrimaryScreenHeight);
            }

            Left = area.Left;
            Top = area.Top;
            Width = area.Width;
            Height = area.Height;
        }
    }
}
