/*
 * Contract for the quiz info panel. It holds the name with a focus flag and a read-only maximum
 * length, graded and results flags, a 64-bit quiz id, the selected tab index, and an UpdateUI
 * refresh.
 */
using System.Diagnostics.CodeAnalysis;

namespace WPFPropertiesPanel.Quiz
{
    public partial interface IQuizInfoViewModel
    {
        bool IsQuizNameFocused { set; get; }
        int MaxQuizNameLength { get; }
        bool QuizGraded { set; get; }
        long QuizID { get; set; }
        string QuizName { set; get; }
        bool QuizResults { set; get; }
        int SelectedQuizTabIndex { get; set; }

        void UpdateUI();
    }
}
