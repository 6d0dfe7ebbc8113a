/*
 * Wraps a window factory: CreateWindow builds and stores a window, ShowWindow shows it, and
 * DismissWindow drops the stored reference.
 */
using System;
using System.Windows;
using WPFCommonFiles.WindowWrappers;

namespace WPFCamtasia.Preview
{
    public class PreviewWindowOwner : IWindowOwner
    {
        private readonly Func<Window> _windowCreationFunc;

        public PreviewWindowOwner(Func<Window> windowCreationFunc)
        {
            _windowCreationFunc = windowCreationFunc;
        }

        public Window Window { get; set; }

        public Window CreateWindow()
        {
            Window = _windowCreationFunc();

            return Window;
        }

        public void DismissWindow(bool dialogResult)
        {
            // The dialogResult argument is not used, and the window itself is not closed here.
            Window = null;
        }

        public void ShowWindow()
        {
            // Does nothing when no window is stored.
            Window?.Show();
        }
    }
}
