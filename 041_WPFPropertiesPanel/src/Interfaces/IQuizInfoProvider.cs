namespace WPFPropertiesPanel.Interfaces
{
    /// <summary>
    /// Interface for a class that provides some Quiz information for Quiz section.
    /// </summary>
    public interface IQuizInfoProvider
    {
        /// <summary>
        /// Identifies the quiz that the section is editing.
        /// </summary>
        long QuizID { get; set; }
        bool IsQuizNameFocused { get; set; }
        string QuizName { get; set; }
        bool QuizGraded { get; set; }
        bool QuizResults { get; set; }
        /// <summary>
        /// Read-only, so the limit on quiz name length comes from the implementer.
        /// </summary>
        int MaxQuizNameLength { get; }
    }
}
