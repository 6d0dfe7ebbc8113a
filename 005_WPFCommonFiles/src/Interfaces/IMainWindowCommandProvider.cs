/*
 * Exposes seven read-only ICommand properties for main-window actions: media import, online help,
 * and adding quizzes or markers by several routes.
 */
using System.Windows.Input;

namespace WPFCommonFiles.Interfaces {
	public interface IMainWindowCommandProvider {
		ICommand ImportMediaFromFileCommand { get; }
		ICommand OnlineHelpCommand { get; }
		ICommand AddQuizToTimelineCommand { get; }
		ICommand AddQuizWithShortcutCommand { get; }
		ICommand AddQuizToSelectedMediaCommand { get; }
		ICommand AddMarkerToTimelineCommand { get; }
		ICommand AddMarkerWithShortcutCommand { get; }
	}
}
