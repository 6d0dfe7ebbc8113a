/*
 * Exposes four library commands: adding the timeline selection, and three ways of importing media.
 */
using System.Windows.Input;

namespace WPFCommonFiles.Library {
	public interface ILibraryCommandProvider {

		ICommand AddTimelineSelectionToLibraryCommand { get; }

		ICommand ImportMediaToFolderCommand { get; }

		ICommand ImportMediaToCurrentLibraryCommand { get; }

		ICommand ImportMediaWithLibrarySelectionCommand { get; }

	}
}
