/*
 * Loads the application icon once from a pack resource in the recorder assembly. A static lazy
 * value holds it, so every instance hands out the same bitmap.
 */
using System.IO;
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using WPFSharedFiles.CrashReporting;
using NeverTranslateNS;

namespace CamtasiaRecorder.Localization
{
    public class RecorderAppIconRetriever : IAppIconRetriever
    {
        private static readonly Lazy<BitmapSource> _appIcon = new Lazy<BitmapSource>(()=>{
            return GetAppIcon();
        });
        

        public BitmapSource AppIcon
        {
            get
            {
                return _appIcon.Value;
            }
        }
        private static BitmapSource GetAppIcon()
        {
            // BitmapCacheOption.OnLoad decodes the whole image before the using block disposes the
            // stream, so the returned bitmap does not need the stream to stay open.
            using (var stream = Application.GetResourceStream(new Uri(NeverTranslateClass.NeverTranslate("pack://application:,,,/CamtasiaRecorder;component/CamRecorder.ico"))).Stream)
                return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }
    }
}
