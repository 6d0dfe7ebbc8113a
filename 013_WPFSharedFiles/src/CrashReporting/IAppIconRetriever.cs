/*
 * Contract that exposes the application icon as a WPF BitmapSource.
 */
using System.Windows.Media.Imaging;

namespace WPFSharedFiles.CrashReporting
{
    public interface IAppIconRetriever
    {
        BitmapSource AppIcon { get; }
    }
}
