/*
 * Code-behind for a row control with a ShortcutName text property and a HighlightBrush property.
 * Its focus handlers, named for a keystroke entry box, paint the whole row with HighlightBrush
 * when focus arrives and clear the row background when focus leaves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFSharedFiles.Shortcuts
{
    public partial class ShortcutRow : UserControl
    {
        #region Dependency properties

        public string ShortcutName
        {
            get { return (string)GetValue(ShortcutNameProperty); }
            set { SetValue(ShortcutNameProperty, value); }
        }

        /// <summary>
        /// The default is an empty string, so an unset name reads as empty rather than null.
        /// </summary>
        public static readonly DependencyProperty ShortcutNameProperty =
            DependencyProperty.Register(
                "ShortcutName",
                typeof(string),
                typeof(ShortcutRow),
                new PropertyMetadata(string.Empty)
            );

        public Brush HighlightBrush
        {
            get { return (Brush)GetValue(HighlightBrushProperty); }
            set { SetValue(HighlightBrushProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the default is null and a row with no brush set gets no
        /// background on focus.
        /// </summary>
        public static readonly DependencyProperty HighlightBrushProperty =
            DependencyProperty.Register(
                "HighlightBrush",
                typeof(Brush),
                typeof(ShortcutRow)
            );

        #endregion Dependency properties

        public ShortcutRow()
        {
            InitializeComponent();
        }

        private void KeystrokeEntryTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            Background = HighlightBrush;
        }

        private void KeystrokeEntryTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Sets the row's local Background to null rather than restoring any earlier
            // background.
            Background = null;
        }
    }
}
