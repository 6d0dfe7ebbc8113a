/*
 * Lists the windows a recording can target and tracks which one the user picks. The constructor
 * sets the captions and takes a one-time snapshot of the enumerated windows that every rule
 * accepts. The selection setter refreshes the OK button, which is enabled only while a window is
 * selected.
 */
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.DataTypes;
using CamtasiaRecorder.Properties;
using Prism.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WPFSharedFiles.Dialogs;

namespace CamtasiaRecorder.Dialogs
{
    public class PickWindowViewModel : ReusableDialogViewModel
    {
        private WindowInformation _selectedWindow;
        public ObservableCollection<WindowInformation> RecordableWindows { get; }

        public WindowInformation SelectedWindow
        {
            get => _selectedWindow;
            set
            {
                // Raises CanExecuteChanged only when the selection actually changed, so the OK
                // button re-queries PrimaryButtonCanClick. The cast throws if the command is not a
                // Prism delegate command.
                if (SetProperty(ref _selectedWindow, value, nameof(SelectedWindow)))
                {
                    ((DelegateCommandBase)this.PrimaryButtonCommand).RaiseCanExecuteChanged();
                }
            }
        }

        public PickWindowViewModel(IWindowEnumerator windowEnumerator, IEnumerable<IRecordWindowRule> exclusionRules)
        {
            HeaderText = Resources.IDS_Choose_Window_Title;
            PrimaryButtonText = Resources.IDS_Button_OK;
            SecondaryButtonText = Resources.IDS_Button_Cancel;

            ShowThirdActionButton = false;
            ShowHelpButton = false;

            // All returns true for an empty rule set, so with no rules every window is kept.
            // Windows opened later never appear in the list.
            var windows = from w in windowEnumerator.EnumerateWindows()
                          where exclusionRules.All(r => r.ShouldRecordWindow(w))
                          select w;

            var recordableWindows = new ObservableCollection<WindowInformation>();
            foreach (var window in windows)
            {
                recordableWindows.Add(window);
            }

            RecordableWindows = recordableWindows;
        }

        protected override bool PrimaryButtonCanClick()
        {
            return SelectedWindow != null;
        }
    }
}
