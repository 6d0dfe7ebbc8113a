/*
 * Quiz selection state: a read-only any-selected flag, plus settable blocked, single and multiple
 * flags and a tab index.
 */
namespace WPFPropertiesPanel.SelectionLogic
{
    public interface ISelectedQuizInfoProvider
    {
        bool AnyQuizSelected { get; }
        bool BlockedQuizSelected { get; set; }
        int SelectedQuizTabIndex { get; set; }
        bool SingleQuizSelected { get; set; }
        bool MultipleQuizzesSelected { get; set; }
    }
}
