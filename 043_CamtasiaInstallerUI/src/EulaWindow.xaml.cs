/*
 * Shows the license text from an RTF resource in a rich text box and opens clicked hyperlinks
 * through the shell. The constructor writes the resource string into a memory stream, rewinds it
 * and loads it as RTF. It then registers a handler for navigation requests that bubble up from the
 * document's hyperlinks.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace CamtasiaInstallerUI
{
    public partial class EulaWindow : Window
    {
        public EulaWindow()
        {
            InitializeComponent();
            
            //Default to Rtf as it has better text formatting than Text, especially in regards to margins.
            TextRange textRange = new TextRange(
                EulaRichTextBox.Document.ContentStart,
                EulaRichTextBox.Document.ContentEnd);

            using (MemoryStream stream = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.Write(CamtasiaInstallerUI.Properties.Resources.ObsaDex_EULA);
                    // Pushes the writer's buffered text into the stream; without this the stream
                    // could be empty when loaded.
                    writer.Flush();
                    // Writing leaves the position at the end, so without rewinding, Load would
                    // read nothing.
                    stream.Seek(0, SeekOrigin.Begin);
                    textRange.Load(stream, DataFormats.Rtf);
                }
            }

            //Required in order for clickable links to launch a web browser
            EulaRichTextBox.AddHandler(
                Hyperlink.RequestNavigateEvent,
                new RoutedEventHandler(HandleRequestNavigate));
        }

        private void HandleRequestNavigate(object sender, RoutedEventArgs args)
        {
            if (args is RequestNavigateEventArgs navigateArgs)
            {
                // UseShellExecute lets the system open the URI with its associated program, such
                // as a browser, instead of starting it as an executable.
                Process.Start(new ProcessStartInfo(navigateArgs.Uri.ToString()) { UseShellExecute = true });
            }
        }
    }
}
