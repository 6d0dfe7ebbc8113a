using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using CamtasiaRecorder.Properties;
using NeverTranslateNS;
using WPFSharedFiles.Shortcuts;

namespace CamtasiaRecorder.RecordingUI
{
    /// <summary>
    /// This is used by WPFCommonResources.xaml in: TextIconButton_AllStates_StopRecording
    /// And JiggleQW_StopRecording.cs:InitMouseOverHint (for the status icon nub tooltip) sets GetStopShortcutText.
    /// The resulting string is different for language because our customers don't se the Shortcuts.cs LocalizedKeys anywhere.
    /// Only the International group knows the names of the keys we display, which are taken from PInvoke VK_ names.
    /// </summary>
    public class ShortcutHintTextConverter : IMultiValueConverter
    {
        /// <summary>
        /// The placeholder marks where the shortcut goes in the localized sentence.
        /// </summary>
        private static readonly string[] _delimiter = { NeverTranslateClass.NeverTranslate("{0}") };

        /// <summary>
        /// Settable so another caller can supply a different sentence with the same placeholder.
        /// </summary>
        public Func<string> GetStopShortcutText { get; set; } = () => Resources.IDS_StopRecordingShortcut;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Note: should the shortcut change while Translate Only Recorder is running,
            // this will still show the original shortcut. It's captured the first time we get here.
            var combination = (ShortcutCombination)values[0];
            // With no stop shortcut assigned, no hint is produced at all.
            if (combination == ShortcutCombination.EmptyShortcut)
            {
                return null;
            }

            string stopShortcut = ShortcutHelper.KeystrokeToString(combination.Key, combination.Modifiers);
            var stopShortcutText = GetStopShortcutText();
            var textColor = (Brush)values[1];
            var shortcutColor = (Brush)values[2];
            var runs = new List<Run>();
            // Empty pieces are removed, so a placeholder at either end yields a single piece and
            // the middle case yields two.
            var splits = stopShortcutText.Split(_delimiter, StringSplitOptions.RemoveEmptyEntries);

            // Check where the formatted string is relative to the text and join using Segoe UI text (gray).
            if(stopShortcutText.StartsWith(NeverTranslateClass.NeverTranslate("{0}")))
            {
                // Placeholder at the start: shortcut first, then the rest of the sentence.
                runs.Add(CreateRun(stopShortcut, shortcutColor));
                runs.Add(CreateRun(splits[0], textColor));
            }
            else if (stopShortcutText.EndsWith(NeverTranslateClass.NeverTranslate("{0}")))
            {
                runs.Add(CreateRun(splits[0], textColor));
                runs.Add(CreateRun(stopShortcut, shortcutColor));
            }
            else
            {
                // Placeholder in the middle: text, shortcut, text. This needs exactly two text
                // pieces around it.
                runs.Add(CreateRun(splits[0], textColor));
                runs.Add(CreateRun(stopShortcut, shortcutColor));
                runs.Add(CreateRun(splits[1], textColor));
            }

            // Returned as separate runs so the shortcut can be coloured apart from the surrounding
            // text.
            return runs.ToArray();

            Run CreateRun(string text, Brush foreground)
            {
                var run = new Run(text);
                run.Foreground = foreground;
                return run;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
