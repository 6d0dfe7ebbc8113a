/*
 * Exposes observable lists of recent projects, templates, project collections and recent
 * recordings as strings, with availability flags for projects and recordings and commands for
 * opening, revealing, removing and template management.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace WPFCommonFiles.UserContent;

public interface IRecentContentViewModel
{
    ObservableCollection<FilePathData> RecentProjects { get; }
    bool RecentProjectsAvailable { get; }

    ObservableCollection<FilePathData> Templates { get; }

    ObservableCollection<ProjectCollectionViewModel> ProjectCollections { get;  }

    /// <summary>
    /// Settable integer index that relates to ProjectCollections.
    /// </summary>
    int SelectedCollectionIndex { get; set; }

    ObservableCollection<string> RecentRecordings { get; }
    bool RecentRecordingsAvailable { get; }

    ICommand OpenRecentRecordingCommand { get; }

    ICommand OpenInExplorerCommand { get; }

    ICommand RemoveFromRecentProjectsCommand { get; }

    ICommand OpenTemplateManagerCommand { get; }
}
