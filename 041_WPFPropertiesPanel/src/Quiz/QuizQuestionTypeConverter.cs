using InteropDependencies.PropertiesPanel;
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFPropertiesPanel.Quiz
{
    /// <summary>
    /// A value converter that turns a QuestionType into its display text.
    /// </summary>
    public class QuizQuestionTypeConverter : IValueConverter
    {
        /// <summary>
        /// Convert the value, a QuestionType, to its display text
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a QuestionType, including null, shows nothing.
            if (value is not QuestionType)
                return null;

            // Any type not listed falls back to the multiple-choice text.
            return (QuestionType)value switch
            {
                QuestionType.MultipleChoice => WPFElementsRes.Properties.Resources.IDS_Quiz_Type_MultipleChoice,
                QuestionType.FillInTheBlanks => WPFElementsRes.Properties.Resources.IDS_Quiz_Type_FillInTheBlank,
                QuestionType.ShortAnswer => WPFElementsRes.Properties.Resources.IDS_Quiz_Type_ShortAnswer,
                QuestionType.TrueFalse => WPFElementsRes.Properties.Resources.IDS_Quiz_Type_TrueFalse,
                _ => WPFElementsRes.Properties.Resources.IDS_Quiz_Type_MultipleChoice,
            };
        }

        /// <summary>
        /// Converting back is not supported
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only. The type is chosen from the QuestionTypes list, not parsed from text.
            throw new NotSupportedException();
        }
    }
}
