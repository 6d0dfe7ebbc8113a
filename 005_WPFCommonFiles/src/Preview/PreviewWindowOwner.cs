/*
 * Holds the one window made by a supplied factory: it creates the window on demand, shows it only
 * if present and forgets it on dismissal, so a null Window means none is open.
 */
using System;
using WPFCommonFiles.WindowWrappers;

namespace WPFCommonFiles.Preview
{
    using System.Windows;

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
            // Only clears the reference and ignores dialogResult; the window itself is not closed
            // here.
            Window = null;
        }

        public void ShowWindow()
        {
            if (Window != null)
            {
                Window.Show();
            }
        }
    }
}
