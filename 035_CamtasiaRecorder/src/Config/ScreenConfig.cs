/*
 * Loads and saves screen-capture settings in a Screen subkey of the recorder's registry path under
 * the current user. The settings are whether to record the screen, the aspect-ratio lock and the
 * capture rectangle. The rectangle is kept as four integers: top, left, width and height.
 */
using System;
using System.Drawing;
using EditionConstantsCS;
using NeverTranslateNS;
using SystemInterface.Microsoft.Win32;
using IRegistryKey = SystemInterface.Microsoft.Win32.IRegistryKey;

namespace CamtasiaRecorder.Config
{
    public class ScreenConfig
    {
        public bool RecordScreen { get; set; }

        public bool LockAspectRatio { get; set; }

        public Rectangle CaptureRect { get; set; }

        public ScreenConfig(IRegistry registry)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
        }

        public void Load()
        {
            // The key is created when missing, so a first Load gets the defaults: screen recording
            // on, aspect lock off and a zero rectangle.
            using (IRegistryKey key = _registry.CurrentUser.CreateSubKey(ScreenRegistryKey))
            {
                LockAspectRatio = Convert.ToInt32(key.GetValue("LockAspectRatio", 0)) > 0;
                RecordScreen = Convert.ToInt32(key.GetValue("ShouldRecordScreen", 1)) > 0;

                int top = Convert.ToInt32(key.GetValue("Top", 0));
                int left = Convert.ToInt32(key.GetValue("Left", 0));
                int width = Convert.ToInt32(key.GetValue("Width", 0));
                int height = Convert.ToInt32(key.GetValue("Height", 0));

                // Ensure the capture rect obtained from the registry is valid
                if (width > 0 && height > 0)
                {
                    // When the stored width or height is zero or less, CaptureRect keeps its prior
                    // value (Rectangle.Empty on a first Load) instead of taking the stored
                    // position.
                    CaptureRect = new Rectangle(left, top, width, height);
                }
            }
        }

        public void Save()
        {
            using (IRegistryKey key = _registry.CurrentUser.CreateSubKey(ScreenRegistryKey))
            {
                key.SetValue("LockAspectRatio", LockAspectRatio ? 1 : 0);
                key.SetValue("ShouldRecordScreen", RecordScreen ? 1 : 0);
                // An unset CaptureRect is saved as four zeros. The next Load ignores them and
                // leaves CaptureRect unchanged.
                key.SetValue("Top", CaptureRect.Top);
                key.SetValue("Left", CaptureRect.Left);
                key.SetValue("Width", CaptureRect.Width);
                key.SetValue("Height", CaptureRect.Height);
            }
        }

        private static string ScreenRegistryKey = $"{RegistryKeyPathProvider.RecorderRegKeyPath}{NeverTranslateClass.NeverTranslate("\\Screen")}";

        private readonly IRegistry _registry;
    }
}
