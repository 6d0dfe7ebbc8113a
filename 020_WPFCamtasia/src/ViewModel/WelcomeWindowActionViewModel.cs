using System.Windows.Input;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// One action button of the welcome window: its command, label, glyph and automation id.
    /// </summary>
    public class WelcomeWindowActionViewModel
    {
        public ICommand Command { get; set; }

        public string AccessText { get; set; }

        public string AutomationId { get; set; }

        public bool IsPrimaryElement { get; set; }

        public string GlyphName { get; set; }
    }
}
