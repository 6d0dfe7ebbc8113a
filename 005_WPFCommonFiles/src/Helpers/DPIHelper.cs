/*
 * Reports display scaling as a ratio to 96 DPI, either system-wide through a native call or per
 * visual through WPF.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace WPFCommonFiles.Helpers
{
    public static class DPIHelper
    {
        private static class NativeHelpers
        {
            [DllImport("user32.dll", CharSet = CharSet.Unicode)]
            public static extern uint GetDpiForSystem();
        }

        public const double DPI_AT_100_PERCENT_SCALING = 96.0;

        public static double GetDpiScaleForSystem()
        {
            // The unsigned DPI is divided by a double, so the result is fractional; for example, a
            // system DPI of 144 gives 144 / 96 = 1.5.
            return NativeHelpers.GetDpiForSystem() / DPI_AT_100_PERCENT_SCALING;
        }

        public static double MainWindowDpiScale
        {
            get
            {
                // Requires Application.Current and its MainWindow to be set, and reads only the
                // horizontal scale.
                return VisualTreeHelper.GetDpi(Application.Current.MainWindow).DpiScaleX;
            }
        }

        public static DpiScale GetDpiOfVisual(this Visual visual)
        {
            return VisualTreeHelper.GetDpi(visual);
        }
    }
}
